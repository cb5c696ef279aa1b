/*
 * Declares rights checks for user comments, each given the navigation rights cache: rights for a
 * domain, rights on one comment of a metadata instance, and a yes/no check for an application
 * feature.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Services.NavigationContext;

namespace CalreVik.BLL.Services.UserComments;

public interface IUserCommentsRightService
{
    UserCommentsRight GetRightForDomain(INavigationRightsCache navigationRightsCache, long? domainId);

    UserCommentsRight GetRightForCommentOfUser(UserComment userComment, MetadataInstance metadata,
        INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContext);

    /// <summary>
    /// forPortal defaults to false.
    /// </summary>
    bool UserHasRight(long metadataId, INavigationRightsCache navigationRightsCache, long applicationFeatureId, bool forPortal = false);
}
