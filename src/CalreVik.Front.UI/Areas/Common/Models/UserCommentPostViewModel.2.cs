/*
 * Gives the comment post form its own model type; it adds no members to UserCommentBase.
 */
using CalreVik.BLL.Services.Abstractions.UserComments;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentPostViewModel : UserCommentBase { }
}
