/*
 * Declares a contract over ValueListChoice entities and also exposes IFindExisting. Beyond id,
 * id-list and name lookups, it lists choices for one or several value lists and offers label
 * checks within a value list that can take an optional language.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Abstractions.ValueList
{
    public interface IValueListChoiceService : IFindExisting
    {
        /// <summary>
        /// withDeleted defaults to false; callers pass true to widen the result.
        /// </summary>
        IEnumerable<ValueListChoice> GetAll(bool withDeleted = false);
        ValueListChoice GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        List<ValueListChoice> GetByIds(List<long> valueListChoiceIds);
        /// <summary>
        /// The name lookup needs both the internal name and the owning value list id.
        /// </summary>
        ValueListChoice GetByName(string internalName, long valueListId);
        void ClearCache();
        void Save(ValueListChoice valueListChoice);
        void SaveList(IList<ValueListChoice> valueListChoices);
        void DeletePhysical(ValueListChoice valueListChoice);
        void DeletePhysical(long valueListChoiceId);
        void DeleteListPhysical(IList<ValueListChoice> valueListChoices);

        IEnumerable<ValueListChoice> GetAllByValueListId(long valueListId);
        IEnumerable<ValueListChoice> GetAllByValueListIds(List<long> valueListIds);

        /// <summary>
        /// Both label checks take a nullable currentId and an optional nullable language that
        /// defaults to null.
        /// </summary>
        bool ExistsInValueList(string label, long? currentId, long valueListId, ILanguage? language = null);
        bool ExistHomonymValueListChoiceByLabelInValueList(string label, long? currentId, long valueListId, ILanguage? language = null);

        ValueListChoice GetDefaultChoiceForValueList(long valueListId);
    }
}
