/*
 * Seeds the translation tables during migrations across four levels: a translation type owns
 * groups, a group owns items, and an item owns one label per language. Each GetOrCreate method
 * first looks the row up through its repository and saves a new one only when nothing is found, so
 * seeding can run repeatedly. Existing types, groups and items come back unchanged, while labels
 * are rewritten when their text differs. CreateTranslationForEntity resolves the group key through
 * TranslationGroupKeyHelper, ensures the "Entities" type, the group and an item keyed by the
 * record's id, then writes French and English labels. The French and English language records are
 * cached in fields after their first successful lookup.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Types;
using CalreVik.Framework.Extensions;


namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class TranslationSeedingOperations : Abstractions.ITranslationSeedingOperations
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly ITranslationTypesRecordRepository _translationTypesRepository;
        private readonly ITranslationGroupsRecordRepository _translationGroupsRepository;
        private readonly ITranslationItemsRecordRepository _translationItemsRepository;
        private readonly ITranslationLabelsRecordRepository _translationLabelsRepository;
        private readonly ILanguagesRecordRepository _languagesRepository;

        /// <summary>
        /// Lazily filled caches for GetFrench and GetEnglish; once set they are reused for the
        /// lifetime of this instance, so a language row changed afterwards is not read again.
        /// </summary>
        private Model.LanguagesRecord? _french;
        private Model.LanguagesRecord? _english;

        public TranslationSeedingOperations(ITranslationTypesRecordRepository translationTypesRepository, ITranslationGroupsRecordRepository translationGroupsRepository, ITranslationItemsRecordRepository translationItemsRepository, ITranslationLabelsRecordRepository translationLabelsRepository, ILanguagesRecordRepository languagesRepository)
        {
            _translationTypesRepository = translationTypesRepository;
            _translationGroupsRepository = translationGroupsRepository;
            _translationItemsRepository = translationItemsRepository;
            _translationLabelsRepository = translationLabelsRepository;
            _languagesRepository = languagesRepository;
        }

        public LanguagesRecord GetFrench()
        {
            if (_french is null)
            {
                // Looked up by ISO code "fr"; if the repository returns null the field stays null,
                // and the next call queries again.
                _french = _languagesRepository.GetByISOName("fr");
            }
            return _french;
        }

        public LanguagesRecord GetEnglish()
        {
            if (_english is null)
            {
                // Same lazy lookup as GetFrench, by ISO code "en".
                _english = _languagesRepository.GetByISOName("en");
            }
            return _english;
        }

        /// <summary>
        /// Unlike French and English, the default language is not cached and is fetched on every
        /// call.
        /// </summary>
        public LanguagesRecord GetDefaultLanguage()
        {
            return _languagesRepository.GetDefaultLanguage();
        }

        /// <summary>
        /// Walks group key, then item by element id, then the label for the language, and returns
        /// null as soon as the group or the item is missing; nothing is created here.
        /// </summary>
        public TranslationLabelsRecord? GetLabelForItem(string groupKey, long? entityId, LanguagesRecord language)
        {
            var group = GetGroup(groupKey);
            if (group is not null)
            {
                // entityId must have a value: .Value on an empty long? throws
                // InvalidOperationException once the group has been found.
                var item = GetItem(group, entityId.Value);
                if (item is not null)
                {
                    return GetLabel(item, language);
                }
            }
            return null;
        }

        /// <summary>
        /// The record must already carry its primary key, because the item is matched on it as
        /// ElementId. Both labels go through GetOrCreateLabel, so a rerun with changed text updates
        /// them, while an empty French or English text on a first run leaves that label uncreated.
        /// objectNameForComment only enters the item's description, e.g. "Translations for Menu :
        /// Main".
        /// </summary>
        public void CreateTranslationForEntity(IKeyedEntity record, string objectNameForComment, string french, string english, string? frenchDescription = null, string? englishDescription = null, string? frenchAbreviation = null, string? englishAbreviation = null)
        {
            (string group, string itemType) = TranslationGroupKeyHelper.GetEntityGroupAndName(record);
            var type = GetTypeEntities();
            var groupModel = GetOrCreateGroup(group, $"Translations for {itemType}", type, true);
            var item = GetOrCreateItem(groupModel, record.EntityId.GetValueOrThrow($"Unable to seed translation for entity with NULL primary key"), $"Translations for {itemType} : {objectNameForComment}", true);
            GetOrCreateLabel(item, GetFrench(), french, frenchDescription, frenchAbreviation);
            GetOrCreateLabel(item, GetEnglish(), english, englishDescription, englishAbreviation);
        }

        /// <summary>
        /// One of the two fixed translation types; each call goes through GetOrCreateType and so
        /// queries the repository again.
        /// </summary>
        public TranslationTypesRecord GetTypeKeyedElements()
        {
            return GetOrCreateType("KeyedElements", "Translations for elements identified by a string key, such as UI elements or messages");
        }

        public TranslationTypesRecord GetTypeEntities()
        {
            return GetOrCreateType("Entities", "Translations for entities");
        }

        /// <summary>
        /// The save must come before CreateTranslationForType. That call needs the new
        /// TranslationTypeId, and it reaches GetTypeEntities, which calls back into this method for
        /// "Entities". Example on empty tables: GetTypeKeyedElements saves "KeyedElements", then
        /// the nested call saves "Entities" and translates it. The lookup nested inside that
        /// translation now finds "Entities", which stops the recursion, and finally "KeyedElements"
        /// is translated into the same group.
        /// </summary>
        public TranslationTypesRecord GetOrCreateType(string name, string description)
        {
            var type = GetTranslationType(name);
            if (type is null)
            {
                type = new Model.TranslationTypesRecord
                {
                    InternalName = name,
                    InternalDescription = description
                };
                _translationTypesRepository.Save(type);

                // The internal name and description are used unchanged as both the French and the
                // English text.
                CreateTranslationForType(type, type.InternalName, type.InternalName, type.InternalDescription, type.InternalDescription);

                Logger.Info($"Created TranslationTypesRecord with id {type.EntityId}");
            }
            return type;
        }

        private TranslationTypesRecord? GetTranslationType(string name)
        {
            return _translationTypesRepository.GetByName(name);
        }

        /// <summary>
        /// Places type translations in the "Entities.TranslationTypes" group under the "Entities"
        /// type, with items keyed by the type's id; no abbreviation is passed, so these labels get
        /// a null abbreviation.
        /// </summary>
        private void CreateTranslationForType(TranslationTypesRecord translationType, string french, string english, string? frenchDescription = null, string? englishDescription = null)
        {
            var translationTypes = GetTypeEntities();
            var group = GetOrCreateGroup("Entities.TranslationTypes", $"Translations for translation types entries", translationTypes, true);
            var item = GetOrCreateItem(group, translationType.TranslationTypeId, $"Translations for translation type {translationType.InternalName}", true);
            GetOrCreateLabel(item, GetFrench(), french, frenchDescription);
            GetOrCreateLabel(item, GetEnglish(), english, englishDescription);
        }

        /// <summary>
        /// An existing group is returned as it is; description, type and userUpdatable are applied
        /// only when the group is created.
        /// </summary>
        public TranslationGroupsRecord GetOrCreateGroup(string groupKey, string? description, TranslationTypesRecord translationType, bool userUpdatable)
        {
            var group = GetGroup(groupKey);
            if (group is null)
            {
                group = new Model.TranslationGroupsRecord
                {
                    TranslationGroupKey = groupKey,
                    InternalDescription = description,
                    TranslationTypeId = translationType.TranslationTypeId,
                    UserUpdatable = userUpdatable
                };
                _translationGroupsRepository.Save(group);
                Logger.Info($"Created TranslationGroupsRecord with id {group.EntityId}");
            }

            return group;
        }

        private TranslationGroupsRecord? GetGroup(string groupKey)
        {
            return _translationGroupsRepository.GetByKey(groupKey);
        }

        /// <summary>
        /// Overload for keyed elements: the item is identified within its group by ElementStringKey
        /// rather than an entity id; an existing item keeps its description and userUpdatable.
        /// </summary>
        public TranslationItemsRecord GetOrCreateItem(TranslationGroupsRecord group, string itemKey, string? description, bool userUpdatable)
        {
            var item = GetItem(group, itemKey);
            if (item == null)
            {
                item = new Model.TranslationItemsRecord()
                {
                    TranslationGroupId = group.TranslationGroupId,
                    ElementStringKey = itemKey,
                    InternalDescription = description,
                    UserUpdatable = userUpdatable
                };
                _translationItemsRepository.Save(item);
                Logger.Info($"Created TranslationItemsRecord with id {item.EntityId}");
            }

            return item;
        }

        /// <summary>
        /// Overload for entity translations: the item is matched and stored by ElementId within its
        /// group; an existing item keeps its description and userUpdatable.
        /// </summary>
        public TranslationItemsRecord GetOrCreateItem(TranslationGroupsRecord group, long elementId, string? description, bool userUpdatable)
        {
            var item = GetItem(group, elementId);
            if (item == null)
            {
                item = new Model.TranslationItemsRecord()
                {
                    TranslationGroupId = group.TranslationGroupId,
                    ElementId = elementId,
                    InternalDescription = description,
                    UserUpdatable = userUpdatable
                };
                _translationItemsRepository.Save(item);
                Logger.Info($"Created TranslationItemsRecord with id {item.EntityId}");
            }

            return item;
        }

        private TranslationItemsRecord? GetItem(TranslationGroupsRecord group, string itemKey)
        {
            return _translationItemsRepository.GetByGroupAndKey(group.TranslationGroupId, itemKey);
        }

        private TranslationItemsRecord? GetItem(TranslationGroupsRecord group, long elementId)
        {
            return _translationItemsRepository.GetByGroupAndElementId(group.TranslationGroupId, elementId);
        }

        /// <summary>
        /// Creates a label for the item in the given language, or brings an existing one in line
        /// with the given main text, description and abbreviation, saving only when something
        /// differs.
        /// </summary>
        public void GetOrCreateLabel(TranslationItemsRecord item, LanguagesRecord language, string? translation, string? description = null, string? abreviation = null, bool noUpdateSeeding = false)
        {
            var label = GetLabel(item, language);

            // With noUpdateSeeding, any existing label is kept as it is, even when its text
            // differs from the arguments.
            if (label is not null && noUpdateSeeding is true)
                return;

            // When an existing label already matches all three values, nothing is saved, so reruns
            // with the same data write nothing.
            if (label is null || label.MainLabel != translation || label.Description != description || label.Abbreviation != abreviation)
            {
                // An empty or null translation never creates a new label; the item is simply left
                // without a label for that language.
                if (label is null && string.IsNullOrEmpty(translation))
                {
                    Logger.Warn($"Skip {language.EnglishName} translations for TranslationItem with ID : {item.TranslationItemId}");
                    return;
                }

                if (label is not null && label.MainLabel != translation && !string.IsNullOrEmpty(translation))
                {
                    Logger.Debug($"Updating translated value of label {label.EntityId}. Old value : {label.MainLabel}, new value : {translation}");
                }

                if (label is not null && label.Description != description)
                {
                    Logger.Debug($"Updating translated value for description of label {label.EntityId}. Old value : {label.Description}, new value : {description}");
                }

                if (label is not null && label.Abbreviation != abreviation)
                {
                    Logger.Debug($"Updating translated value for description of label {label.EntityId}. Old value : {label.Abbreviation}, new value : {abreviation}");
                }

                // A new label is instantiated only here, after the checks above; the item and
                // language ids are assigned whether the label is new or existing.
                label ??= new Model.TranslationLabelsRecord();
                label.TranslationItemId = item.TranslationItemId;
                label.LanguageId = language.LanguageId;
                // An empty translation leaves an existing MainLabel in place, while Description
                // and Abbreviation are always overwritten, including with null. Example: an
                // existing label ("Nom", "old", null) and a call with translation "" and
                // description "new" is saved as ("Nom", "new", null).
                if (!string.IsNullOrEmpty(translation))
                {
                    label.MainLabel = translation;
                }
                label.Description = description;
                label.Abbreviation = abreviation;
                _translationLabelsRepository.Save(label);
                Logger.Info($"Created or updated TranslationLabelsRecord with id {label.EntityId}(content : {label.MainLabel})");
            }
        }

        private TranslationLabelsRecord? GetLabel(TranslationItemsRecord item, LanguagesRecord language)
        {
            // Null item or language throws ArgumentNullException before any query; otherwise the
            // first label matching both item and language is returned, or null.
            if (language is null) { throw new ArgumentNullException(nameof(language)); }
            if (item is null) { throw new ArgumentNullException(nameof(item)); }
            return _translationLabelsRepository.GetFirst(l => l.TranslationItemId == item.TranslationItemId && l.LanguageId == language.LanguageId);
        }
    }
}
