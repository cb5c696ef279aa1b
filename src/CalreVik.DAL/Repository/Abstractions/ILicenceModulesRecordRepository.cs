/*
 * Repository contract for licence module records: shared read and create/update operations plus
 * lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface ILicenceModulesRecordRepository : IReadDataRepository<LicenceModulesRecord>, ICreateUpdateDataRepository<LicenceModulesRecord>
{
    LicenceModulesRecord GetById(long id);
}
