/*
 * Form model for posting a comment; adds nothing to UserCommentBase.
 */
using CalreVik.BLL.Services.Abstractions.UserComments;

namespace CalreVik.Front.UI.Areas.Common.Models;

public class UserCommentPostViewModel : UserCommentBase
{
    public UserCommentPostViewModel()
    {
    }
}
