/*
 * Holds the display data for one comment operation (creation, update or review). Load turns the
 * action date into an elapsed time and a formatted label through the injected formatting tools,
 * and fills the user's full name only when a user is given.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Front.BLL.Tools;
using System;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentOperationViewModel
    {
        private readonly DateTimeFormattingTools _dateTimeFormattingTools;

        public UserCommentOperationViewModel(DateTimeFormattingTools dateTimeFormattingTools)
        {
            _dateTimeFormattingTools = dateTimeFormattingTools;
        }

        public string ElapsedTimeLabel { get; set; }

        public string UserFullName { get; set; }

        public TimeSpan? ElapsedTime { get; set; }

        public void Load(User user, DateTime? actionDate)
        {
            ElapsedTime = _dateTimeFormattingTools.GetElapsedTime(actionDate);
            ElapsedTimeLabel = _dateTimeFormattingTools.GetFormattedElapsedTimeLabel(actionDate);
            // A null user leaves UserFullName unset, so the view gets only the time fields.
            if (user != null)
                UserFullName = UserHelper.GetFullName(user, false);
        }
    }
}
