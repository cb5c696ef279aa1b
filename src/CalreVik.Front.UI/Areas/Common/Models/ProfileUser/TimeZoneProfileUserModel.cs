/*
 * Offers the system time zones for selection, with the user's current zone preselected by its Id.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser;

public class TimeZoneProfileUserModel
{
    public List<System.TimeZoneInfo> TimeZoneName { get; set; }

    public string TimeZoneUsers { get; set; }

    public TimeZoneProfileUserModel()
    {
        TimeZoneName = new List<System.TimeZoneInfo>();
    }

    /// <summary>
    /// Appends to the list, so a second call duplicates every zone.
    /// </summary>
    public void Load(System.TimeZoneInfo timeZoneUsers)
    {
        TimeZoneName.AddRange(System.TimeZoneInfo.GetSystemTimeZones());
        TimeZoneUsers = timeZoneUsers.Id;
    }

}
