/*
 * Declares the menu service: reads, cache clearing, saves, physical deletes and lookups of menu
 * items by type, internal name or route.
 */
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMenuService
{
    IEnumerable<Menu> GetAll();
    /// <summary>
    /// allowNonExisting and forceReload both default to false.
    /// </summary>
    Menu GetById(long id, bool allowNonExisting = false, bool forceReload = false);

    void ClearCache();

    void Save(Menu menu);
    void SaveList(IList<Menu> menus);
    void DeletePhysical(Menu menu);
    void DeleteListPhysical(IList<Menu> menus);
    
    IEnumerable<Menu> GetMenuItems(MenuType menuType, bool rootLevelOnly);
    /// <summary>
    /// This and GetByRoute return the IMenuItem abstraction rather than a concrete Menu.
    /// </summary>
    IMenuItem GetByInternalName(string menuName);
    IMenuItem GetByRoute(string area, string controller, string action);
    /// <summary>
    /// Adds a metadata type id to the area, controller and action route triple.
    /// </summary>
    Menu GetMetadataTypeMenuByRoute(string area, string controller, string action, long metadataTypeId);
}
