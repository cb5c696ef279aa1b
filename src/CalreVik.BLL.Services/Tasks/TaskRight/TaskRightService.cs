/*
 * Decides whether a user may create and assign tasks, or read metadata tasks, in a given domain.
 * It looks up the matching application feature by its internal name and checks it against the
 * features allowed in the user's rights.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Linq;

namespace CalreVik.BLL.Services.Tasks.TaskRight
{
    public class TaskRightService : ITaskRightService
    {
        private readonly IApplicationFeatureService _applicationFeatureService;

        public TaskRightService(IApplicationFeatureService applicationFeatureService)
        {
            // A null feature service fails when the object is constructed, not on the first check.
            _applicationFeatureService = applicationFeatureService ?? throw new System.ArgumentNullException(nameof(applicationFeatureService));
        }

        public bool UserHasCreateAndAssignRight(UserRights userRights, long domainId)
        {
            // The feature is fetched by its internal name on every call; nothing is cached.
            var applicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_CreateAndAssignTasks");

            return UserHasRight(applicationFeature, userRights, domainId);
        }

        public bool UserHasReadTasksRight(UserRights userRights, long domainId)
        {
            var applicationFeature = _applicationFeatureService.GetByInternalName("FunctionalityAccess_ReadMetadataTasks");

            return UserHasRight(applicationFeature, userRights, domainId);
        }

        private bool UserHasRight(IIdentifiable applicationFeature, UserRights userRights, long domainId)
        {
            // A grant counts only when both the feature id and the domain match, so the same
            // feature allowed in another domain gives false. An empty list of allowed features
            // also gives false.
            return userRights.AllowedApplicationFeatures.Any(draf => draf.ApplicationFeatureId == applicationFeature.Id && draf.DomainId == domainId);
        }
    }
}
