/*
 * Prepares an existing comment for editing in a popin. Load keeps the tag transformation manager
 * it is given. It then copies the comment's id, metadata, parent and association keys, and
 * converts the stored content with ToClientValue in ForEditor mode.
 */
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Abstractions.UserComments;
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Core.Entities.UserComments;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentEditInPopinViewModel : UserCommentBase
    {
        private ITagTransformationManager _tagTransformationManager;

        public void Load(UserComment userComment, ITagTransformationManager tagTransformationManager, long? userId)
        {
            _tagTransformationManager = tagTransformationManager;
            // Id and Content are dereferenced with the null-forgiving operator, so the comment
            // passed in must have both set.
            Id = userComment.Id!.Value;
            Content = _tagTransformationManager.ToClientValue(userComment.Content!, DataUsageEnum.ForEditor)!;
            MetadataInstanceId = userComment.MetadataId;
            ParentId = userComment.MetadataCommentParentId;
            AssociationId = userComment.AssociationId;
        }        
    }
}
