using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.Licences;

namespace CalreVik.BLL.Services.DataQuality
{
    /// <summary>
    /// Grants data-quality read access only when the user holds the feature for the exact domain
    /// and the WebAPI licence module is active.
    /// </summary>
    public class DataQualityRightService : IDataQualityRightService
    {
        /// <summary>
        /// Application feature service
        /// </summary>
        private readonly IApplicationFeatureService _applicationFeatureService;

        /// <summary>
        /// Licence management service
        /// </summary>
        private readonly Licence.ILicenceManagementService _licenceManagementService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="applicationFeatureService"></param>
        public DataQualityRightService(IApplicationFeatureService applicationFeatureService, Licence.ILicenceManagementService licenceManagementService)
        {
            // Only the feature service is null-checked; the licence service is stored as given.
            _applicationFeatureService = applicationFeatureService ?? throw new System.ArgumentNullException(nameof(applicationFeatureService));
            _licenceManagementService = licenceManagementService;
        }

        /// <summary>
        /// Check if user has read access on data qualitys
        /// </summary>
        /// <param name="userRights"></param>
        /// <param name="domainId"></param>
        /// <returns></returns>
        public bool UserHasReadRightForDomain(UserRights userRights, long? domainId)
        {
            // Resolves the feature by internal name each call; the id found is what user rights
            // are matched against.
            var applicationFeature = _applicationFeatureService
                .GetByInternalName("FunctionalityAccess_ReadDataQuality");

            return UserHasRight(applicationFeature, userRights, domainId);
        }

        /// <summary>
        /// Check if user has given right for a given module / domain id couple
        /// </summary>
        /// <param name="applicationFeature"></param>
        /// <param name="userRights"></param>
        /// <param name="domainId"></param>
        /// <returns></returns>
        private bool UserHasRight(Core.Entities.Abstractions.IIdentifiable applicationFeature, UserRights userRights, long? domainId)
        {
            // The licence check runs on every call, even when the user has no matching right.
            bool moduleIsAvailable = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL);
            // DomainId is compared with ==, so a null domainId matches only rights whose DomainId
            // is also null, not any domain.
            return userRights.AllowedApplicationFeatures
                .Any(draf 
                    => draf.ApplicationFeatureId == applicationFeature.Id 
                    && draf.DomainId == domainId) && moduleIsAvailable;
        }
    }
}
