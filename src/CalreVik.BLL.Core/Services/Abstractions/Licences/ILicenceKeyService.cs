using CalreVik.BLL.Core.Entities.Licence;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Licences
{
    /// <summary>
    /// Public methods for manipulation with license keys.
    /// </summary>
    public interface ILicenceKeyService
    {
        /// <summary>
        /// Returns all activated license keys in the system.
        /// </summary>
        /// <returns>List of activated license keys.</returns>
        IEnumerable<LicenceKey> GetAll();

        /// <summary>
        /// Returns a activated license key for the specified identifier.
        /// </summary>
        /// <param name="id">The id of the license key.</param>
        /// <param name="allowNonExisting">If a missing license key should be ignored and return <c>null</c>.</param>
        /// <param name="forceReload">If the license keys should be taken over from the database rather than cache.</param>
        /// <returns>The matching license key.</returns>
        LicenceKey GetById(long id, bool allowNonExisting = false, bool forceReload = false);

        /// <summary>
        /// Forces a reload of the license key cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Stores a license key.
        /// </summary>
        /// <param name="licenceKey">The license key to save.</param>
        void Save(LicenceKey licenceKey);

        /// <summary>
        /// Stores a list of license keys.
        /// </summary>
        /// <param name="licenceKeys">The license keys to save.</param>
        void SaveList(IList<LicenceKey> licenceKeys);

        /// <summary>
        /// Deletes a license key.
        /// </summary>
        /// <param name="licenceKey">The license key to delete.</param>
        void DeletePhysical(LicenceKey licenceKey);

        /// <summary>
        /// Deletes a license key by identifier.
        /// </summary>
        /// <param name="licenceKeyId">The identifier of the license key to delete.</param>
        void DeletePhysical(long licenceKeyId);

        /// <summary>
        /// Deletes a list of license keys.
        /// </summary>
        /// <param name="licenceKeys">The license keys to delete.</param>
        void DeleteListPhysical(IList<LicenceKey> licenceKeys);

        /// <summary>
        /// Returns a activated license key for the specified module identifier.
        /// </summary>
        /// <param name="moduleId">The id of the module associated with the license key.</param>
        /// <returns>The matching license key.</returns>
        LicenceKey GetByModuleId(long moduleId);

        /// <summary>
        /// Returns a activated license key for the specified license key string.
        /// </summary>
        /// <param name="licenseKey">The license key string.</param>
        /// <returns>The matching license key.</returns>
        LicenceKey GetByKey(string licenseKey);
    }
}
