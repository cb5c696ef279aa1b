/*
 * Declares translation types, groups under a type, items in a group keyed by string key or by
 * element id, and labels per item and language, plus French, English and default language
 * accessors.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface ITranslationSeedingOperations {

        TranslationTypesRecord GetTypeKeyedElements();

        TranslationTypesRecord GetTypeEntities();

        TranslationGroupsRecord GetOrCreateGroup(string groupKey, string description, TranslationTypesRecord translationType, bool userUpdatable = false);

        TranslationItemsRecord GetOrCreateItem(TranslationGroupsRecord group, string itemKey, string description, bool userUpdatable);

        TranslationItemsRecord GetOrCreateItem(TranslationGroupsRecord group, long elementId, string description, bool userUpdatable);

        /// <summary>
        /// Returns void; longLabel and abreviation default to null, and noUpdateSeeding defaults to
        /// false.
        /// </summary>
        void GetOrCreateLabel(TranslationItemsRecord item, LanguagesRecord language, string translation, string longLabel = null, string abreviation = null, bool noUpdateSeeding = false);

        LanguagesRecord GetFrench();

        LanguagesRecord GetEnglish();

        LanguagesRecord GetDefaultLanguage();

        TranslationLabelsRecord GetLabelForItem(string group, long? entityId, LanguagesRecord language);

        /// <summary>
        /// Accepts any IKeyedEntity with French and English labels; descriptions and abbreviations
        /// are optional.
        /// </summary>
        void CreateTranslationForEntity(IKeyedEntity record, string objectNameForComment, string french, string english, string frenchDescription = null, string englishDescription = null, string frenchAbreviation = null, string englishAbreviation = null);
    }
}
