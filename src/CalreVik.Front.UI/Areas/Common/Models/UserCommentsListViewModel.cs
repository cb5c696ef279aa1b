/*
 * Carries a batch of comment view models for a list view, along with paging and posting flags.
 * HaveParent is derived from Parent and is true exactly when Parent holds a value.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentsListViewModel
    {
        public UserCommentsListViewModel()
        {
        }
        
        public List<UserCommentViewModel> Comments = new List<UserCommentViewModel>();
        
        public bool HaveMoreComments { get; set; }
        
        public bool IsTopLevel { get; set; }
        
        public bool HaveParent => Parent.HasValue;
        
        public long? Parent { get; set; }
        
        public int Start { get; set; }
        
        public bool RightPost { get; set; }
        
        public bool ForDashboard { get; set; }
    }
}
