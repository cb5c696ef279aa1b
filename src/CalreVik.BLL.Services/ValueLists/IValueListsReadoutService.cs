/*
 * Declares read queries over value lists: all entries, flattened properties of one list, id and
 * name pairs, and the list for a field in a domain or the active domain.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.ValueLists;

namespace CalreVik.BLL.Services.ValueLists
{
    public interface IValueListsReadoutService
    {
        IEnumerable<ValueListsEntry> GetAllValueLists();

        IEnumerable<ValueListPropertiesFlatten> GetFlattenValueListProperties(long valueListId);
        IEnumerable<(long Id, string Name)> GetAllValueListsIdAndName();
        ValueListsEntry GetValuesListFor(long? domainId, long fieldId, ILanguage language = null);
        ValueListsEntry GetValuesListForActiveDomain(long fieldId);
    }
}
