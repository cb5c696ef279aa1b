/*
 * Declares storing and removing licence keys and listing them as LicenceKeyModel objects. It also
 * declares boolean availability checks for modules, connectivity names, authentication types and
 * user creation, and a maximum user count.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants.Licences;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Licence
{
    public interface ILicenceManagementService
    {
        LicenceManagementServiceResult UpsertLicenceKey(string key);

        LicenceManagementServiceResult RemoveLicenceKey(long licenceKeyId);

        /// <summary>
        /// IsModuleAvailable is overloaded: this one takes a LicenceModuleCode, and the other takes
        /// a raw string targetKey.
        /// </summary>
        bool IsModuleAvailable(LicenceModuleCode moduleCode);

        bool IsConnectivityAvailable(string connectivityName);

        bool IsAuthenticationAvailable(ExternalAuthenticationTypeEnum authenticationType);

        bool ExistAuthenticationModuleAvailable();

        bool IsUserCreationAvailable();

        bool IsModuleAvailable(string targetKey);

        IEnumerable<LicenceKeyModel> GetAllLicenceKeyModels();

        /// <summary>
        /// Takes a whole sequence of ScheduleTechnology values and returns a single bool.
        /// </summary>
        bool GetLicenceByTechnologyConnectivity(IEnumerable<ScheduleTechnology> scheduleTechnologies);

        bool AiSearchModuleIsActivate();

        int GetMaxUserOfLicence();
    }
}
