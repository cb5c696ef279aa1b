/*
 * Feature menu entries with plain CRUD, cache clearing, and lookups by menu id alone or together
 * with an application feature id; it extends none of the shared service contracts.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IApplicationFeatureMenuService
    {
        IEnumerable<ApplicationFeatureMenu> GetAll();
        /// <summary>
        /// allowNonExisting defaults to false here, while the return type is still nullable.
        /// </summary>
        ApplicationFeatureMenu? GetById(long id, bool allowNonExisting = false);
        void ClearCache();
        void Save(ApplicationFeatureMenu applicationFeatureMenu);
        void SaveList(IList<ApplicationFeatureMenu> applicationFeatureMenus);
        void DeletePhysical(ApplicationFeatureMenu applicationFeatureMenu);
        void DeletePhysical(long applicationFeatureMenuId);
        void DeleteListPhysical(IList<ApplicationFeatureMenu> applicationFeatureMenus);
        IEnumerable<ApplicationFeatureMenu> GetByMenuId(long menuId);
        IEnumerable<ApplicationFeatureMenu> GetByMenuIdAndApplicationFeatureId(long menuId, long applicationFeatureId);
    }
}
