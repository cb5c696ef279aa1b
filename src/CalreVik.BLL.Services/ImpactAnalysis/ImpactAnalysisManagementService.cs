/*
 * Serves impact analysis instances in two ways. Listing goes through one private helper that
 * builds an ImpactAnalysisCriteria and queries IImpactAnalysisService. Changes stamp the user and
 * time, or mark the instance for deletion, and then save through the same service. Write methods
 * return an ImpactAnalysisInstanceResult instead of throwing: each exception is logged and turned
 * into an error code. The delete check works from two rights flags, and the two feature access
 * methods produce such flags by looking up a named application feature and matching it against the
 * user's navigation rights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.BLL.Services.ImpactAnalysis
{
    public class ImpactAnalysisManagementService : IImpactAnalysisManagementService
    {
        /// <summary>
        /// One static logger is shared by all instances; every write failure and the
        /// inconsistent-rights case are logged through it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IImpactAnalysisService _impactAnalysisService;
        private readonly IApplicationFeatureService _applicationFeatureService;

        public ImpactAnalysisManagementService(IImpactAnalysisService impactAnalysisService, IApplicationFeatureService applicationFeatureService)
        {
            _impactAnalysisService = impactAnalysisService;
            _applicationFeatureService = applicationFeatureService;
        }

        public List<ImpactAnalysisInstance> GetAllImpactAnalysisInstancesForMetadata(long metadataId, long userIdOfCreation)
        {
            // The criteria take every publish state, and the filter then keeps published ones
            // or the user's own.
            return GetImpactAnalysisInstanceForUserMetadataPublishCondition(metadataId, null, ImpactAnalysisCriteriaPublishEnum.ALL).Where(ia => ia.IsPublished || ia.CreationUserId == userIdOfCreation).ToList();
        }

        public List<ImpactAnalysisInstance> GetAllImpactAnalysisInstancesForUser(long userIdCreation)
        {
            // Unlike the metadata variant, no metadata id is given to the criteria; the same
            // published-or-own filter is then applied in memory.
            return GetImpactAnalysisInstanceForUserMetadataPublishCondition(null, null, ImpactAnalysisCriteriaPublishEnum.ALL).Where(ia => ia.IsPublished || ia.CreationUserId == userIdCreation).ToList();
        }

        public List<ImpactAnalysisInstance> GetAllImpactAnalysisInstancesPublished()
        {
            // Here the criteria themselves restrict the query to published instances, so no filter
            // in memory follows.
            return GetImpactAnalysisInstanceForUserMetadataPublishCondition(null, null, ImpactAnalysisCriteriaPublishEnum.OnlyPublished);
        }

        public List<ImpactAnalysisInstance> GetImpactAnalysisInstancesPublishedForMetadata(long metadataId)
        {
            return GetImpactAnalysisInstanceForUserMetadataPublishCondition(metadataId, null, ImpactAnalysisCriteriaPublishEnum.OnlyPublished);
        }

        /// <summary>
        /// The user's published analyses are left to the published list, so none is listed twice.
        /// </summary>
        public List<ImpactAnalysisInstance> GetImpactAnalysisInstancesForUserMetadata(long metadataId, long userIdOfCreation)
        {
            return GetImpactAnalysisInstanceForUserMetadataPublishCondition(metadataId, userIdOfCreation, ImpactAnalysisCriteriaPublishEnum.OnlyNotPublished);
        }


        private List<ImpactAnalysisInstance> GetImpactAnalysisInstanceForUserMetadataPublishCondition(long? metadataId, long? userIdOfCreation, ImpactAnalysisCriteriaPublishEnum impactAnalysisCriteriaPublishEnum)
        {
            // The publish condition and the creator id travel on the criteria; the service call
            // below is this method's only query, and ToList copies its result into a new list.
            var criteria = new ImpactAnalysisCriteria(metadataId) { UserCreationId = userIdOfCreation, PublishEnum = impactAnalysisCriteriaPublishEnum };
            return _impactAnalysisService.GetAllFor(criteria).ToList();
        }



        /// <summary>
        /// Result is set to the success code before Save runs, so if Save or a later step throws,
        /// the catch overwrites it with AddError or UpdateError according to IsNew; a null instance
        /// gives the generic Error.
        /// </summary>
        public ImpactAnalysisInstanceResult SaveOrUpdate(ImpactAnalysisInstance impactAnalysisInstance, long userId)
        {
            var result = new ImpactAnalysisInstanceResult();

            try
            {
                if (impactAnalysisInstance == null)
                {
                    throw new ArgumentNullException(nameof(impactAnalysisInstance));
                }

                // New instances get creation stamps and existing ones get update stamps; the
                // creation fields of an existing instance are left as they are.
                if (impactAnalysisInstance.IsNew)
                {
                    impactAnalysisInstance.CreationUserId = userId;
                    impactAnalysisInstance.CreationTime = DateTime.UtcNow;
                    result.Result = ImpactAnalysisInstanceResultEnum.AddSuccess;
                }
                else
                {
                    impactAnalysisInstance.UpdateUserId = userId;
                    impactAnalysisInstance.UpdateTime = DateTime.UtcNow;
                    result.Result = ImpactAnalysisInstanceResultEnum.UpdateSuccess;
                }

                _impactAnalysisService.Save(impactAnalysisInstance);
                // Id.Value needs Save to have set the id; a null id throws
                // InvalidOperationException here, and the catch reports it as an error.
                result.ImpactAnalysisInstanceId = impactAnalysisInstance.Id.Value;
                result.ImpactAnalysisInstance = impactAnalysisInstance;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error occurred while saving the impact analysis instance");
                if (impactAnalysisInstance == null)
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.Error;
                }
                else if (impactAnalysisInstance.IsNew)
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.AddError;
                }
                else
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.UpdateError;
                }

            }
            return result;
        }


        /// <summary>
        /// Deletion here is MarkForDeletion followed by an ordinary Save, with the nullable userId
        /// passed straight through; DeleteSuccess is set only after Save returns.
        /// </summary>
        public ImpactAnalysisInstanceResult LogicalDelete(ImpactAnalysisInstance impactAnalysisInstance, long? userId)
        {
            var result = new ImpactAnalysisInstanceResult();

            try
            {
                if (impactAnalysisInstance == null)
                {
                    throw new ArgumentNullException(nameof(impactAnalysisInstance));
                }

                impactAnalysisInstance.MarkForDeletion(userId);
                
                _impactAnalysisService.Save(impactAnalysisInstance);
                result.Result = ImpactAnalysisInstanceResultEnum.DeleteSuccess;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error occurred while saving the impact analysis instance");
                if (impactAnalysisInstance == null)
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.Error;
                }
                else
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.DeleteError;
                }
            }
            return result;
        }


        public ImpactAnalysisInstanceResult LogicalDeleteList(List<ImpactAnalysisInstance> impactAnalysisInstances, long? userId)
        {
            var result = new ImpactAnalysisInstanceResult();

            try
            {
                // Every item is marked before the single SaveList call, so a null item stops the
                // loop before anything is saved, though items ahead of it are already marked in
                // memory.
                foreach (var impactAnalysisInstance in impactAnalysisInstances)
                {
                    if (impactAnalysisInstance == null)
                    {
                        throw new ArgumentNullException(nameof(impactAnalysisInstance));
                    }

                    impactAnalysisInstance.MarkForDeletion(userId);
                }

                _impactAnalysisService.SaveList(impactAnalysisInstances);
                result.Result = ImpactAnalysisInstanceResultEnum.DeleteSuccess;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error occurred while saving the impact analysis instances");
                // A null anywhere in the list makes the whole call report the generic Error rather
                // than DeleteError, whatever actually threw.
                if (impactAnalysisInstances.Any(ia => ia == null))
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.Error;
                }
                else
                {
                    result.Result = ImpactAnalysisInstanceResultEnum.DeleteError;
                }
            }
            return result;
        }

        /// <summary>
        /// Test if an user can delete an impact analysis instance.
        /// </summary>
        /// <param name="impactAnalysisInstance">Impact analysis object</param>
        /// <param name="actingUserId">Id of the acting user</param>
        /// <param name="publishRightForActingUser">Does the acting user has the right to publish impact analysis ?</param>
        /// <param name="deletePublishedImpactAnalysisRightForActingUser">Does the acting user has the right to delete published impact analysis ?</param>
        /// <returns></returns>
        public bool UserCanDeleteImpactAnalysisInstance(ImpactAnalysisInstance impactAnalysisInstance, long actingUserId, bool publishRightForActingUser, bool deletePublishedImpactAnalysisRightForActingUser)
        {
            // The creator may always delete an unpublished instance, but a published one only with
            // the publish right; for example, a creator without that right gets false on a
            // published instance.
            if(impactAnalysisInstance.CreationUserId == actingUserId)
            {
                return publishRightForActingUser || !impactAnalysisInstance.IsPublished; 
            }
            else
            {
                // Other users need the delete-published right and also the publish right it
                // depends on, and even then only published instances qualify: with both rights,
                // someone else's unpublished instance gives false.
                if (deletePublishedImpactAnalysisRightForActingUser)
                {
                    if (!publishRightForActingUser)
                    {
                        // This inconsistent pair of rights is logged and denied rather than
                        // thrown.
                        Logger.Error($"The user (ID:{actingUserId}) has right to delete published impact analysis, but not on publish impact analysis. This is a cascading right");
                        return false;
                    }
                    return impactAnalysisInstance.IsPublished;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool UserHasAccessToPublishImpactAnalysis(INavigationRightsCache navigationRights)
        {
            // The string is the feature's internal name; if no feature has that name, the lookup
            // below throws MissingElementException.
            return UserHasAccessTo("FunctionalityAccess_ImpactAnalysisPublish", navigationRights);
        }

        public bool UserHasAccessToDeletePublishedImpactAnalysis(INavigationRightsCache navigationRights)
        {
            return UserHasAccessTo("FunctionalityAccess_ImpactAnalysisDelete", navigationRights);
        }

        private bool UserHasAccessTo(string featureName, INavigationRightsCache navigationRights)
        {
            var feature = _applicationFeatureService.GetByInternalName(featureName);

            // An absent feature is treated as a configuration error and thrown, not read as a lack
            // of access.
            if(feature == null)
            {
                throw new MissingElementException(featureName, typeof(ApplicationFeature), null);
            }

            // Access means that some domain-role-feature entry in the user's rights cache carries
            // this feature's id, whatever its domain or role.
            return navigationRights.UserDomainRoleApplicationFeature.Any(draf => draf.ApplicationFeatureId == feature.Id);
        }
    }
}
