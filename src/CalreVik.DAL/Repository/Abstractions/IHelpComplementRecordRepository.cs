/*
 * Repository contract for help complement records: shared read and create/update operations plus
 * lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IHelpComplementRecordRepository : IReadDataRepository<HelpComplementRecord>, ICreateUpdateDataRepository<HelpComplementRecord>
{
    HelpComplementRecord GetById(long id);
}
