using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Cache;

namespace CalreVik.BLL.Core.Services.Features
{
    /// <summary>
    /// Fills Menu.Children of the cached menus from their ParentMenuId, and does it again each
    /// time the menu collection is loaded or one of its items changes.
    /// </summary>
    public class MenuHierarchyBuilder : IMenuHierarchyBuilder, IStartable
    {
        private const string MenusCollectionKey = "MenusCollectionKey";

        private readonly IMenuService _menuService;
        private readonly object _lock = new();

        public MenuHierarchyBuilder(IMenuService menuService)
        {
            _menuService = menuService;
        }

        public void Start()
        {
            SubscribeCacheEvent();
        }

        public void SubscribeCacheEvent()
        {
            CacheEventsHub.CacheModified += OnCacheModified;
        }

        public void RestoreHierarchicalData()
        {
            lock (_lock)
            {
                var menus = _menuService.GetAll().ToList();
                foreach (var menu in menus)
                {
                    menu.Children = menus
                        .Where(m => m.ParentMenuId == menu.Id)
                        .OrderBy(DefaultOrderer.DisplayOrderOrderer<Menu>())
                        .ToList();
                }
            }
        }

        private void OnCacheModified(object sender, CacheUpdateEventArgs e)
        {
            if (e.ItemCollectionKey != MenusCollectionKey)
            {
                return;
            }

            // A cleared collection is rebuilt when it is loaded again, which raises AfterFirstLoadCollection.
            if (e.CacheEvent == CacheEventsEnum.AfterFirstLoadCollection
                || e.CacheEvent == CacheEventsEnum.AfterAddItemInCollection
                || e.CacheEvent == CacheEventsEnum.AfterUpdateItemInCollection
                || e.CacheEvent == CacheEventsEnum.AfterRemoveItemInCollection)
            {
                RestoreHierarchicalData();
            }
        }
    }
}
