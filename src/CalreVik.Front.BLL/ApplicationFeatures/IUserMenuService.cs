/*
 * Contract returning the menu hierarchy of a given menu type for a user.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.Front.BLL.ApplicationFeatures
{
    public interface IUserMenuService
    {
        IEnumerable<Menu> GetMenuHierarchyForUser(MenuType menuType);
    }
}
