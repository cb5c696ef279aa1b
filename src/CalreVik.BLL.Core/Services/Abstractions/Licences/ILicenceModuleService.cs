using CalreVik.BLL.Core.Entities.Licence;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Licences
{
    /// <summary>
    /// Public methods for manipulation with license modules.
    /// </summary>
    public interface ILicenceModuleService : IParameterElementService<LicenceModule>, IFindExisting
    {
        /// <summary>
        /// Forces a reload of the license module cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Stores a license module.
        /// </summary>
        /// <param name="licenceModule">The license module to save.</param>
        void Save(LicenceModule licenceModule);

        /// <summary>
        /// Stores a list of license modules.
        /// </summary>
        /// <param name="licenceModules">The license modules to save.</param>
        void SaveList(IList<LicenceModule> licenceModules);

        /// <summary>
        /// Deletes a license module.
        /// </summary>
        /// <param name="licenceModule">The license module to delete.</param>
        void DeletePhysical(LicenceModule licenceModule);

        /// <summary>
        /// Deletes a license module by identifier.
        /// </summary>
        /// <param name="licenceModuleId">The identifier of the license module to delete.</param>
        void DeletePhysical(long licenceModuleId);

        /// <summary>
        /// Deletes a list of license module.
        /// </summary>
        /// <param name="licenceModules">The license modules to delete.</param>
        void DeleteListPhysical(IList<LicenceModule> licenceModules);
    }
}
