/*
 * Outcome of a comment operation: result code plus optional instance label, association name and
 * comment id.
 */
namespace CalreVik.BLL.Services.UserComments
{
    public class UserCommentsResult
    {
        public string MetadataInstanceName { get; set; }
        public string AssociationName { get; set; }
        public UserCommentsResultEnum Result { get; set; }
        public long? UserCommentId { get; set; }
    }
}
