/*
 * Carries a list of comment view models with flags and paging values for rendering; HaveParent is
 * worked out from whether Parent has a value rather than stored.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentsListViewModel
    {
        public List<UserCommentViewModel> Comments = new List<UserCommentViewModel>();

        public bool HaveMoreComments { get; set; }

        public bool IsTopLevel { get; set; }

        public int Start { get; set; }
        public long? Parent{ get; set; }
        public bool HaveParent { get => Parent.HasValue; }

        public bool RightPost { get; set; }
        public bool ForDashboard { get; set; }
    }
}
