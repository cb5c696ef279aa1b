/*
 * Declares a user comment with a nullable id, its content and a read-only IsNew flag.
 */
namespace CalreVik.BLL.Services.Abstractions.UserComments
{
    public interface IUserCommentElementModel
    {
        long? Id { get; set; }
        string Content { get; set; }
        bool IsNew { get; }
    }
}
