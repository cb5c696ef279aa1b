using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.Front.BLL.ApplicationFeatures
{
    public partial class UserMenuService
    {
        /// <summary>
        /// Root menus of the type with their submenus, kept only where the active user has the
        /// rights. The menus are cloned first, as FilterByRight replaces their Children lists.
        /// </summary>
        public IEnumerable<Menu> GetMenuHierarchyForUser(MenuType menuType)
        {
            var activeRights = _activeUserRightsProvider.GetNavigationRights();
            var menus = _menuService.GetMenuItems(menuType, true).Select(m => _menuCloneMapper.DeepClone(m));
            menus = FilterByMenuLevel1Rights(activeRights, menus);

            var allowedMetadataTypeIds = activeRights.CurrentMetadataTypeRights.Select(id => (long?)id).ToList();
            return menus.Where(m => FilterByRight(allowedMetadataTypeIds, activeRights, m)).ToList();
        }
    }
}
