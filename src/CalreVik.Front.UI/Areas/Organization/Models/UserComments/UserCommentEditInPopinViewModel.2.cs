/*
 * Prepares an existing user comment for editing in a popup. Load copies the comment's ids and
 * converts its stored content to the client editing form through the given tag transformation
 * manager, which it keeps in a field.
 */
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Abstractions.UserComments;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentEditInPopinViewModel : UserCommentBase
    {
        private ITagTransformationManager _tagTransformationManager;

        public void Load(UserComment userComment, ITagTransformationManager tagTransformationManager, long? userId)
        {
            _tagTransformationManager = tagTransformationManager;
            // Id.Value throws if the comment has no id.
            Id = userComment.Id.Value;
            Content = _tagTransformationManager.ToClientValue(
                userComment.Content, DataUsageEnum.ClientEditing);
            // Reviewed is set by whether the comment has a reviewer id, but ReviewedUserId takes
            // the userId argument, not the comment's reviewer.
            ReViewed = userComment.ReviewedUserId != null;
            MetadataInstanceId = userComment.MetadataId;
            ParentId = userComment.MetadataCommentParentId;
            AssociationId = userComment.AssociationId;
            ReviewedUserId = userId;
        }
    }  
}
