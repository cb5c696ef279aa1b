/*
 * Declares value lists and their choices in two styles. Plain get-or-create calls return
 * ValueListResult and ValueListChoiceResult wrappers, while translation-aware calls take French
 * and English texts and return the records directly. A choice belongs to a list, given either as
 * an id or as a ValueListsRecord.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IValueListSeedingOperations {

        ValueListChoiceResult GetOrCreateValueListChoice(long valueListId, string choiceInternalName, string choiceInternalDescription = null, int? displayOrder = null, string pictureKey = null, bool isTranslatable = true);

        ValueListsRecord GetValueList(string internalName);

        /// <summary>
        /// By default a list is unprotected, open to user values, sorted alphabetically, not a
        /// picture list and untranslated.
        /// </summary>
        ValueListResult GetOrCreateValueList(string listInternalName, string listInternalDescription = null, bool valueListIsProtected = false, bool userCanAddValues = true, bool alphabeticalSort = true, bool isPictureList = false, bool hasTranslations = false);

        ValueListChoicesRecord GetValueListChoice(string internalName, long valueListId);

        ValueListsRecord GetOrCreateValueListWithTranslation(string internalName, string french, string english, string frenchDescription, string englishDescription, bool protectedList = false, bool userCanAddValue = true, bool alphabeticalSort = true, bool isPictureList = false);

        ValueListChoicesRecord GetOrCreateValueListChoiceWithTranslation(ValueListsRecord valueList, string internalName, string french, string english, string frenchDescription, string englishDescription, int? displayOrder = null, string iconInternalFileName = null);
    }
}
