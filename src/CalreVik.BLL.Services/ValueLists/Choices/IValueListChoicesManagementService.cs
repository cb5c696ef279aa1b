/*
 * Declares management of value list choices: saving one choice or a list for a value list, logical
 * deletion, updating field values tied to choices, setting a field's default choice, and reading
 * choices for a field by domain. The user and language arguments of the save methods are optional
 * and default to null.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.ValueLists.Choices
{
    public interface IValueListChoicesManagementService
    {
        void SaveList(IList<ListChoice> listChoices, long valueListId, IUserInfos user = null, ILanguage language = null);
        /// <summary>
        /// forceCheck defaults to false; unlike SaveList, this overload returns a result.
        /// </summary>
        ValueListChoicesResult Save(ListChoice listChoice, long valueListId, IUserInfos user = null, bool forceCheck = false, ILanguage language = null);
        ValueListChoicesResult DeleteLogical(long valueListId, long? userId = null);
        ValueListChoicesResult ValueListChoiceDelete(long valueListId, IUserExtendedInfos user);
        void UpdateAllFieldValuesRelatedToListChoice(Dictionary<long, List<long>> dicValueListChoiceIdsForValueListId, IUserExtendedInfos user, long activeLanguageId);
		/// <summary>
		/// Overloaded for a metadata type here and for an association definition below.
		/// </summary>
		void SetDefaultListChoiceForFieldValue(Field field, IUserExtendedInfos user, MetadataType metadataType);
		void SetDefaultListChoiceForFieldValue(Field field, IUserExtendedInfos user, AssociationDefinition associationDefinition);
		List<ValueListChoice> GetAllValueListChoicesForFieldAndDomain(long fieldId, List<long> domainIds);
    List<ValueListChoice> GetValueListChoicesForFieldAndDomain(string value, Field field, long? domainId, ILanguage language, User user, bool forCreation);
  }
}
