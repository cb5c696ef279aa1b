/*
 * Repository contract for menu records: shared read and create/update operations, lookup by id, a
 * scoped name lookup, and a children query.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMenusRecordRepository : IReadDataRepository<MenusRecord>, ICreateUpdateDataRepository<MenusRecord>
{
    MenusRecord GetById(long id);
    /// <summary>
    /// The internal name is looked up together with a nullable parent menu id and a required menu
    /// type id.
    /// </summary>
    MenusRecord GetByInternalName(string internalName, long? parentMenu, long menuTypeId);
    IEnumerable<MenusRecord> GetByParent(long parentId);
}
