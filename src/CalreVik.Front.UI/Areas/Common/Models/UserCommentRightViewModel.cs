/*
 * Copies the current user's comment permissions into plain flags for views. Load takes a
 * UserCommentsRight. On null it leaves every flag unchanged, which on a new instance means all
 * five stay false.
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
