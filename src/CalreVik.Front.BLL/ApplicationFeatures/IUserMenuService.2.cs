using CalreVik.BLL.Core.Entities.Features;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.ApplicationFeatures
{
    /// <summary>
    ///     Interface for user menu service
    /// </summary>
    public interface IUserMenuService
    {
        /// <summary>
        ///     Returns user's menu hierarchy (menus with submenus)
        /// </summary>
        /// <param name="menuType">Menu's type (Header or Footer)</param>
        /// <returns>Menus and submenus</returns>
        IEnumerable<Menu> GetMenuHierarchyForUser(MenuType menuType);
    }
}
