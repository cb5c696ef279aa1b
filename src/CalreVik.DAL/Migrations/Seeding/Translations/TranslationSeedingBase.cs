/*
 * Gives translation seeders a shared base. Prepare loads the French and English languages, the
 * common domain and the two translation types into protected fields. The GetOrCreate helpers
 * forward to the translation seeding operations. A derived seeder must call Prepare before it
 * reads any of those fields, because they stay null until then. Every seeder built on this base
 * reports the Translations category.
 */
using System;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Translations
{
    public abstract class TranslationSeedingBase : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Protected, so derived seeders can query domains directly. The translation operations
        /// below are private and can be reached only through the wrapper methods.
        /// </summary>
        protected readonly IDomainsRecordRepository _domainsRepository;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        protected LanguagesRecord _french;
        protected LanguagesRecord _english;
        protected DomainsRecord _commonDomain;
        protected TranslationTypesRecord _entityType;
        protected TranslationTypesRecord _keyedElementsType;

        public TranslationSeedingBase(CalreVikContextProvider contextProvider, IDomainsRecordRepository domainsRepository, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _domainsRepository = domainsRepository;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected void Prepare()
        {
            _french = _translationSeedingOperations.GetFrench();
            _english = _translationSeedingOperations.GetEnglish();
            _commonDomain = _domainsRepository.GetCommonDomain();

            // The check runs after the English and common-domain lookups, so those queries have
            // already been made when a missing French language stops seeding here. When the
            // exception is thrown, the two type lookups below are never made.
            if (_french == null) throw new Exception("Unable to find default language in db");
            
            //  Translations types
            _keyedElementsType = _translationSeedingOperations.GetTypeKeyedElements();
            
            _entityType = _translationSeedingOperations.GetTypeEntities();
        }

        /// <summary>
        /// Groups default to not user-updatable, the opposite of the items below, which default to
        /// updatable.
        /// </summary>
        protected TranslationGroupsRecord GetOrCreateGroup(string groupKey, string description, TranslationTypesRecord translationType, bool userUpdatable = false)
        {
           return _translationSeedingOperations.GetOrCreateGroup(groupKey, description, translationType, userUpdatable);
        }

        /// <summary>
        /// Keys the item by a string; when no description is given, the literal Non specified is
        /// stored through the operations call.
        /// </summary>
        protected TranslationItemsRecord GetOrCreateItem(TranslationGroupsRecord group, string itemKey, string description = "Non specified", bool userUpdatable = true)
        {
            return _translationSeedingOperations.GetOrCreateItem(group, itemKey, description, userUpdatable);
        }

        /// <summary>
        /// Keys the item by a numeric element id instead of a string key. Unlike the string
        /// overload, the description has no default and must be supplied.
        /// </summary>
        protected TranslationItemsRecord GetOrCreateItem(TranslationGroupsRecord group, Int64 elementId, string description, bool userUpdatable = true)
        {
            return _translationSeedingOperations.GetOrCreateItem(group, elementId, description, userUpdatable);
        }

        /// <summary>
        /// The two nulls leave the description arguments unset; isFinal is passed through unchanged
        /// as noUpdateSeeding: a final label is never updated once it exists.
        /// </summary>
        protected void GetOrCreateLabel(TranslationItemsRecord item, LanguagesRecord language, string translation, bool isFinal = false)
        {
            _translationSeedingOperations.GetOrCreateLabel(item, language, translation, null, null, isFinal);
        }

        public override SeedingClassCategories Category => SeedingClassCategories.Translations;
    }
}
