/*
 * Declares a contract over ValueList entities, also exposing IFindExisting: list all, fetch by id
 * or internal name, clear a cache, save one or many, and delete physically by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.ValueList
{
    public interface IValueListService : IFindExisting
    {
        /// <summary>
        /// Every member spells out the full type name. This interface sits in a namespace whose
        /// last segment is also ValueList, so the simple name would resolve to that namespace
        /// rather than to the entity.
        /// </summary>
        IEnumerable<CalreVik.BLL.Core.Entities.ValueLists.ValueList> GetAll();
        CalreVik.BLL.Core.Entities.ValueLists.ValueList GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        CalreVik.BLL.Core.Entities.ValueLists.ValueList GetByName(string internalName);
        void ClearCache();
        void Save(CalreVik.BLL.Core.Entities.ValueLists.ValueList valueList);
        void SaveList(IList<CalreVik.BLL.Core.Entities.ValueLists.ValueList> valueLists);
        void DeletePhysical(CalreVik.BLL.Core.Entities.ValueLists.ValueList valueList);
        void DeletePhysical(long valueListId);
        void DeleteListPhysical(IList<CalreVik.BLL.Core.Entities.ValueLists.ValueList> valueLists);
    }
}
