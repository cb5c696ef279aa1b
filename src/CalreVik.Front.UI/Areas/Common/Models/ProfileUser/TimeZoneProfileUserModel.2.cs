/*
 * Offers every system time zone for selection and records the user's current zone by its Id.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser
{
    public class TimeZoneProfileUserModel
    {
        public List<TimeZoneInfo> TimeZoneName { get; set; }

        public string TimeZoneUsers { get; set; }

        public TimeZoneProfileUserModel()
        {
            TimeZoneName = new List<TimeZoneInfo>();
        }

        public void Load(TimeZoneInfo timeZoneUsers)
        {
            // Appends, so calling Load twice lists each zone twice.
            TimeZoneName.AddRange(TimeZoneInfo.GetSystemTimeZones());
            TimeZoneUsers = timeZoneUsers.Id;
        }
    }
}
