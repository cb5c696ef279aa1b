/*
 * Repository contract for licence key records, with shared read and create/update operations plus
 * lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository;

public interface ILicenceKeysRecordRepository : IReadDataRepository<LicenceKeysRecord>, ICreateUpdateDataRepository<LicenceKeysRecord>
{
    LicenceKeysRecord GetById(long id);
}
