/*
 * Repository contract for action category records: the shared read and create/update operations
 * plus a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IActionCategoriesRecordRepository : IReadDataRepository<ActionCategoriesRecord>, ICreateUpdateDataRepository<ActionCategoriesRecord>
{
    ActionCategoriesRecord GetById(long id);
}
