/*
 * Declares saving, listing, logical deletion and permission checks for ImpactAnalysisInstance
 * entities. The listing methods return Lists and take a metadata id, a creating user id, both, or
 * neither. The permission checks take either an INavigationRightsCache or rights already reduced
 * to booleans.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.ImpactAnalysis
{
    public interface IImpactAnalysisManagementService
    {
        ImpactAnalysisInstanceResult SaveOrUpdate(ImpactAnalysisInstance impactAnalysisInstance, long userId);
        List<ImpactAnalysisInstance> GetAllImpactAnalysisInstancesForMetadata(long metadataId, long userIdOfCreation);
        List<ImpactAnalysisInstance> GetAllImpactAnalysisInstancesForUser(long userIdOfCreation);
        List<ImpactAnalysisInstance> GetAllImpactAnalysisInstancesPublished();
        List<ImpactAnalysisInstance> GetImpactAnalysisInstancesPublishedForMetadata(long metadataId);
        /// <summary>
        /// Lists the user's own analyses of one metadata item that are not published.
        /// </summary>
        List<ImpactAnalysisInstance> GetImpactAnalysisInstancesForUserMetadata(long metadataId, long userIdOfCreation);
        /// <summary>
        /// Both delete methods take a nullable user id, unlike SaveOrUpdate, which requires a plain
        /// long.
        /// </summary>
        ImpactAnalysisInstanceResult LogicalDelete(ImpactAnalysisInstance impactAnalysisInstance, long? userId);
        ImpactAnalysisInstanceResult LogicalDeleteList(List<ImpactAnalysisInstance> impactAnalysisInstances, long? userId);
        bool UserHasAccessToPublishImpactAnalysis(INavigationRightsCache navigationRights);
        bool UserHasAccessToDeletePublishedImpactAnalysis(INavigationRightsCache navigationRights);
        /// <summary>
        /// Rights arrive here as plain booleans rather than an INavigationRightsCache, so this
        /// check needs no rights cache itself.
        /// </summary>
        bool UserCanDeleteImpactAnalysisInstance(ImpactAnalysisInstance impactAnalysisInstance, long actingUserId, bool publishRightForActingUser, bool deletePublishedImpactAnalysisRightForActingUser);
    }
}
