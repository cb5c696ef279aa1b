/*
 * Declares a contract over ActionCategory entities: list all, fetch by id with flags for missing
 * ids and reloads, clear a cache, save, delete physically by entity, id or list, and fetch by
 * internal name.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IActionCategoryService
    {
        IEnumerable<ActionCategory> GetAll();
        ActionCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();
        void Save(ActionCategory actionCategory);
        void SaveList(IList<ActionCategory> actionCategories);
        void DeletePhysical(ActionCategory actionCategory);
        void DeletePhysical(long actionCategoryId);
        void DeleteListPhysical(IList<ActionCategory> actionCategories);
        ActionCategory GetByInternalName(string internalName);
    }
}
