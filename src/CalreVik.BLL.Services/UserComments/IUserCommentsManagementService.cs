/*
 * Declares operations on user comments: updating one, deleting several by id, restoring those of a
 * metadata instance, filtering by accessible domain, and finding the latest comment time per
 * metadata instance. SetContext takes consultation modes and a rights cache apart from the
 * per-call arguments.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Abstractions.UserComments;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;

namespace CalreVik.BLL.Services.UserComments;

public interface IUserCommentsManagementService
{
    void SetContext(MetadataConsultationModes metadataConsultationModes, INavigationRightsCache navigationRightsCache);
    /// <summary>
    /// metadataInstances defaults to null, so callers may leave it out.
    /// </summary>
    UserCommentsResult Update(UserCommentBase userCommentElementModel, IUserExtendedInfos user, INavigationContextManager navigationContext, List<MetadataInstance> metadataInstances = null);
    /// <summary>
    /// Returns a list of results rather than one overall result.
    /// </summary>
    List<UserCommentsResult> Delete(List<long> userCommentsId, long userId, INavigationContextManager navigationContext);
    List<UserComment> FilterByAccessibleDomain(INavigationRightsCache userRights, IUserExtendedInfos user);
    UserCommentsResult RestoreCommentsForMetadata(MetadataInstance metadata, long userId);
    /// <summary>
    /// The nullable DateTime lets a metadata instance id map to no date.
    /// </summary>
    Dictionary<long, DateTime?> GetLastPostedCommentDatetime(List<long> metadataInstanceIds);
}
