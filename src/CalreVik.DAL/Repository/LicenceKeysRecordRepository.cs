using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// LicenceKeysRecord EF repository.
    /// </summary>
    public class LicenceKeysRecordRepository(CalreVikContextProvider contextProvider)
        : CreateUpdateRepositoryBase<CalreVik7Entities, LicenceKeysRecord>(contextProvider),
        ILicenceKeysRecordRepository
    {
        /// <summary>
        /// Get LicenceKeysRecord by Id or null if it not exists.
        /// </summary>
        /// <param name="id">Key value.</param>
        /// <returns>LicenceKeysRecord or null if it not exists.</returns>
        public LicenceKeysRecord GetById(long id) => GetFirst(e => e.KeyId == id);
    }
}
