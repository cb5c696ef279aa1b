/*
 * Form data for answering a comment in a popin: the parent id, an optional target, and the
 * content.
 */
namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentsAnswerInPopinModel
    {
        public long ParentId { get; set; }
        public long? AssociationId { get; set; }
        public long? MetadataInstanceId { get; set; }
        public string Content { get; set; }
    }
}
