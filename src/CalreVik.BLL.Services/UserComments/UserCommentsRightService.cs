/*
 * Works out what a user may do with comments from a navigation rights cache. GetRightForDomain
 * looks up three application features by internal name and checks the cache for grants in one
 * domain, layering them so that stronger grants imply weaker ones. GetRightForCommentOfUser starts
 * from that domain result and adds edit and delete rights based on who wrote the comment.
 * UserHasRight separately checks whether a role with rights on the metadata's type and domain also
 * holds a given application feature.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Services.UserComments;

public class UserCommentsRightService : IUserCommentsRightService
{
    private readonly INavigationContextManager _navigationContextManager;
    private readonly IApplicationFeatureService _applicationFeatureService;
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly IRoleRightFeatureService _roleRightFeatureService;

    public UserCommentsRightService(
        INavigationContextManager navigationContextManager,
        IApplicationFeatureService applicationFeatureService,
        IMetadataInstanceService metadataInstanceService,
        IRoleRightFeatureService roleRightFeatureService
)
    {
        _navigationContextManager = navigationContextManager;
        _applicationFeatureService = applicationFeatureService;
        _metadataInstanceService = metadataInstanceService;
        _roleRightFeatureService = roleRightFeatureService;
    }

    public UserCommentsRight GetRightForDomain(INavigationRightsCache navigationRightsCache, long? domainId)
    {
        UserCommentsRight right = new UserCommentsRight();

        ApplicationFeature? applicationFeatureAdmin = _applicationFeatureService.GetByInternalName("Management_UserCommentsManagement");
        ApplicationFeature? applicationFeaturePost = _applicationFeatureService.GetByInternalName("FunctionalityAccess_PostUserComments");
        ApplicationFeature? applicationFeatureRead = _applicationFeatureService.GetByInternalName("FunctionalityAccess_ReadUserComments");

        // Lifted equality on long? means a null domainId matches only cache entries whose DomainId
        // is also null.
        bool adminHasRight = navigationRightsCache.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == applicationFeatureAdmin.Id && draf.DomainId == domainId);

        bool postHasRight = navigationRightsCache.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == applicationFeaturePost.Id && draf.DomainId == domainId);

        // Read is only ever set here and in the later blocks, never cleared, so the three checks
        // can be applied in any order.
        if (navigationRightsCache.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == applicationFeatureRead.Id && draf.DomainId == domainId))
        {
            right.Read = true;
        }

        // Post implies Read, so a user with only the post feature can still read comments.
        if (postHasRight)
        {
            right.Read = right.Post = true;
        }

        // The admin grant turns on every flag. Delete may be recomputed later by
        // GetRightForCommentOfUser.
        if (adminHasRight)
        {
            right.IsAdmin = right.Read = right.Post = right.Delete = true;
        }

        return right;
    }

    public UserCommentsRight GetRightForCommentOfUser(UserComment userComment, MetadataInstance metadata, INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContext)
    {
        // A null metadata passes a null domain, so only domain-less grants in the cache count.
        UserCommentsRight right = GetRightForDomain(navigationRightsCache, metadata?.GetDomainId());

        // The author test uses the navigation context passed in, not the injected manager.
        right.Edit = userComment.CreationUserId == navigationContext.UserId;
        // This replaces the domain-level Delete value: admins or the comment's author may delete
        // it.
        right.Delete = right.IsAdmin || right.Edit;

        return right;
    }

    public bool UserHasRight(long metadataId, INavigationRightsCache navigationRightsCache, long applicationFeatureId, bool forPortal = false)
    {
        MetadataInstance metadata = _metadataInstanceService.GetById(metadataId, false, false);

        long? domainId = metadata.GetDomainId();

        // Distinct ids of roles holding rights on this metadata's type within its domain.
        IEnumerable<long> roleThatAllowingAccessIds = navigationRightsCache.AllUserDomainRoleMetadataRights
            .Where(drmr => drmr.MetadataTypeId == metadata.MetadataTypeId && drmr.DomainId == domainId)
            .Select(drmr => drmr.RoleId.GetValueOrThrow())
            .Distinct();

        // Outside the portal, only roles active for the current domain count. The filter is lazy
        // and is evaluated when Any enumerates it below.
        if (!forPortal)
        {
            roleThatAllowingAccessIds = roleThatAllowingAccessIds.Where(r => _navigationContextManager.ActiveRoleIdsForCurrentDomain.Contains(r));
        }

        var roleIdsWithApplicationFeature = _roleRightFeatureService
            .GetForApplicationFeatureId(applicationFeatureId);

        // Returns false when either set of roles is empty.
        return roleIdsWithApplicationFeature
            .Any(rrf => roleThatAllowingAccessIds.Contains(rrf.RoleId));
    }

}
