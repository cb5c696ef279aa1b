using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// MenusRecord EF repository.
/// </summary>
public class MenusRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, MenusRecord>(contextProvider),
        IMenusRecordRepository
{
    /// <summary>
    /// Get MenusRecord by Id or null if it not exists.
    /// </summary>
    /// <param name="id">Key value.</param>
    /// <returns>MenusRecord or null if it not exists.</returns>
    public MenusRecord GetById(long id) => GetFirst(e => e.MenuId == id);

    /// <summary>
    /// Gets Menu by name.
    /// </summary>
    /// <param name="name">Menu name.</param>
    /// <param name="parentMenu">Parent id.</param>
    /// <param name="menuTypeId">Menu types id.</param>
    /// <returns>Name instance.</returns>
    public MenusRecord GetByInternalName(string name, long? parentMenu, long menuTypeId) => GetFirst(m => m.InternalName == name && m.ParentMenuId == parentMenu && m.MenuTypeId == menuTypeId);

    /// <summary>
    /// Gets menu by its parent.
    /// </summary>
    /// <param name="parentId">Parent menu id.</param>
    /// <returns>Child menus.</returns>
    public IEnumerable<MenusRecord> GetByParent(long parentId) => GetList(m => m.ParentMenuId == parentId, null);

    /// <summary>
    /// Includes list of record that should be included in EF query.
    /// </summary>
    /// <returns>Includes list.</returns>
    protected override List<string> IncludesList() => new()
    {
        "ApplicationFeatureMenus",
        "MetadataTypeMenus"
    };
}
