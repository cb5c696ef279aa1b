/*
 * Copies the five comment permission flags from a UserCommentsRight into plain properties a view
 * can bind to.
 */
using CalreVik.BLL.Services.UserComments;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentRightViewModel
    {
        public bool IsAdmin { get; set; }

        public bool Post { get; set; }

        public bool Read { get; set; }

        public bool Delete { get; set; }

        public bool Edit { get; set; }

        public void Load(UserCommentsRight userCommentsRight)
        {
            // A null right object leaves every flag at its default of false, so nothing is
            // granted.
            if (userCommentsRight != null)
            {
                IsAdmin = userCommentsRight.IsAdmin;
                Post = userCommentsRight.Post;
                Read = userCommentsRight.Read;
                Delete = userCommentsRight.Delete;
                Edit = userCommentsRight.Edit;
            }
        }
    }
}
