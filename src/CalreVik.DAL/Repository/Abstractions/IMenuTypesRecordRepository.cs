/*
 * Repository contract for menu type records: shared read and create/update operations plus lookups
 * by id and internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMenuTypesRecordRepository : IReadDataRepository<MenuTypesRecord>, ICreateUpdateDataRepository<MenuTypesRecord>
{
    MenuTypesRecord GetById(long id);

    MenuTypesRecord GetByInternalName(string internalName);
}
