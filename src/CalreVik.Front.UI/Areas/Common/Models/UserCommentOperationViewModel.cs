/*
 * Holds who performed a comment operation and when, for display. Load stores the date and, when a
 * user is given, that user's full name. LastActionDateTimeFormatted formats the stored date again
 * on each read.
 */
using System;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentOperationViewModel
    {
        public UserCommentOperationViewModel()
        {
        }

        public string LastActionDateTimeFormatted
        {
            get
            {
                if (LastActionDateTime.HasValue)
                {
                    return DateTimeTools.FormatToLightDisplay(LastActionDateTime.Value);
                }

                // With no date, this returns an empty string rather than null, so callers can test
                // it with string.IsNullOrEmpty.
                return string.Empty;
            }
        }

        public string UserFullName { get; set; }

        public UserPictureGridViewModel User { get; set; }
        
        public void Load(User user, DateTime? actionDate)
        {
            LastActionDateTime = actionDate;
            
            if (user != null)
            {
                UserFullName = user.GetFullName(false);
            }
        }
        
        public DateTime? LastActionDateTime { get; set; }
    }
}
