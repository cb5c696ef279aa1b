/*
 * Declares the menu type service: reads, cache clearing, saves, physical deletes by entity, id or
 * list, and lookup by name.
 */
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IMenuTypeService
{
    IEnumerable<MenuType> GetAll();
    MenuType GetById(long id, bool allowNonExisting = false);

    void ClearCache();

    void Save(MenuType menuType);
    void SaveList(IList<MenuType> menuTypes);
    void DeletePhysical(MenuType menuType);
    void DeletePhysical(long menuTypeId);
    void DeleteListPhysical(IList<MenuType> menuTypes);
    
    MenuType GetByName(string name);
}
