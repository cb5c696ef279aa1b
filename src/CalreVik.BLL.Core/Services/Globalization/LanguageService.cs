/*
 * Serves the application's languages from a cache, and writes changes through a repository before
 * updating that cache. Reads go through the cache service under one shared key, with the
 * repository's ordered list as the loader and Id as the item key. Save and delete operations
 * validate or check their input first, then call the repository, then copy the stored id back onto
 * the language objects. The cache is updated or pruned only after the repository call returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Globalization
{
    public class LanguageService : ILanguageService
    {
        #region Constructors & Dependencies
        private readonly LanguagesRecordDALToBLLMapper _mapper;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ILanguagesRecordRepository _repository;

        public LanguageService(
            CacheServiceIndexedList cacheService,
            ILanguagesRecordRepository repository,
            LanguagesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
        }
        #endregion

        /// <summary>
        /// The one key used by every read, write and ClearCache call, so all of them act on the
        /// same cached collection.
        /// </summary>
        private const string CacheableItemKey = "LanguagesCollectionKey";
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public IEnumerable<Language> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAllOrdered(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// Uses the same key, loader and key selector as GetAll, so a lookup by id and a full
        /// listing see the same entries; allowNonExisting is passed straight to the cache service.
        /// </summary>
        public Language GetById(long id, bool allowNonExisting = false)
        {
            return _cacheService.GetItem(
                CacheableItemKey,
                () => _repository.GetAllOrdered(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(Language language)
        {
            Logger.Trace("Attempts to save Language with id " + language.Id);

            // Validation runs before mapping, so an object with violations never reaches the
            // repository.
            var violations = GetViolationsBeforeSave(language).ToList();
            if (violations.Any())
            {
                throw new DataValidationException(
                    language.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    violations);
            }

            var dbObj = _mapper.ReverseMap(language);
            _repository.Save(dbObj);

            // Refresh BLL obj from DAL obj
            language.Id = dbObj.LanguageId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, language.Id, language);
        }

        public void SaveList(IList<Language> languages)
        {
            // Every item is validated before anything is mapped, so one invalid language stops the
            // whole list from being saved.
            foreach (var language in languages)
            {
                var violations = GetViolationsBeforeSave(language).ToList();
                if (violations.Any())
                {
                    throw new DataValidationException(
                        language.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        violations);
                }
            }

            List<LanguagesRecord> datas = _mapper.ReverseMapList(languages);
            _repository.SaveList(datas);

            // Refresh collection elements
            for (int i = 0; i < datas.Count; i++)
            {
                Language bllObj = languages[i];
                LanguagesRecord dataObj = datas[i];

                if (dataObj == null)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.DalServiceError,
                        "Null object returned from DAL after Save");
                }
                // A zero id means the record came back without a stored key, so it is not copied
                // onto the item or cached.
                if (dataObj.LanguageId == 0)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.DalServiceError,
                        "Null id or default value id returned from DAL after Save");
                }
                if (bllObj.Id != null && bllObj.Id != dataObj.LanguageId)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.DalServiceError,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                // Refresh BLL obj from DAL obj
                bllObj.Id = dataObj.LanguageId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllObj.Id, bllObj);
            }
        }

        public void DeletePhysical(Language language)
        {
            // The null-conditional lets the trace run before the null check below.
            Logger.Trace("Attempts to delete Language with id " + language?.Id);
            if (language == null) throw new ArgumentNullException("language");
            if (language.Id == null) throw new ArgumentException("Unable to delete Language object with primary key = null");

            // Re-reading the record means a missing row throws before any delete or cache change.
            LanguagesRecord dataObj = _repository.GetById(language.Id.Value);

            if (dataObj == null) throw new Exception("The DAL object Language with Id " + language.Id + " does not exist");

            _repository.Delete(dataObj);
            // Runs only after the repository delete returns, so a failed delete leaves the cached
            // entry in place.
            _cacheService.RemoveItem<long?, Language>(CacheableItemKey, language.Id);

            // Remove reference
            language.Id = null;
        }

        public void DeletePhysical(long languageId)
        {
            // A stub holding only the id is enough, because the overload re-reads the record by
            // id; clearing the stub's id afterwards has no visible effect.
            var language = new Language() { Id = languageId };
            DeletePhysical(language);
        }

        public void DeleteListPhysical(IList<Language> languages)
        {
            if (languages == null) throw new ArgumentNullException("languages");
            // This check runs before the empty check, so an empty list passes it and returns
            // without a database call.
            if (languages.Any(e => e.Id == null)) throw new ArgumentException("Unable to delete Language object with primary key = null");
            if (!languages.Any()) return; // Nothing to do, avoids unuseful DB call
            Logger.Trace("Attempts to delete a list of " + languages.Count + " languages");

            // Unlike the single delete, the records are mapped from the given objects rather than
            // re-read, so no existence check is made.
            List<LanguagesRecord> dalObjs = _mapper.ReverseMapList(languages);

            _repository.DeleteList(dalObjs);
            foreach (var language in languages)
            {
                // Deletes cache
                _cacheService.RemoveItem<long?, Language>(CacheableItemKey, language.Id);

                // Remove reference
                language.Id = null;
            }
        }

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(Language language)
        {
            var errors = new List<IEntityModelError>();

            return errors;
        }

        /// <summary>
        /// The first language flagged IsDefault in the cached order wins; having none is treated as
        /// a configuration error, not as null.
        /// </summary>
        public Language GetDefaultLanguage()
            => GetAll().FirstOrDefault(l => l.IsDefault)
                ?? throw new TechnicalException(TechnicalExceptionCodesEnum.LanguageError, "The default language is not defined !");

        /// <summary>
        /// If the default language has a null Id, .Value throws InvalidOperationException.
        /// </summary>
        public long GetDefaultLanguageId() => GetDefaultLanguage().Id!.Value;

        public IEnumerable<Language> GetAllVisible()
        {
            // The filtered list is materialized so the emptiness check and the return share one
            // enumeration, ordered by DisplayOrder ascending.
            var languages = GetAll().Where(l => l.IsVisible).OrderBy(l => l.DisplayOrder).ToList();
            if (!languages.Any())
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.LanguageError, "No language enabled in application");
            }

            return languages;
        }

        /// <summary>
        /// Matches case-insensitively under invariant rules, so "EN" finds a language stored as
        /// "en"; returns null when nothing matches.
        /// </summary>
        public Language? GetByISO(string isoName)
            => GetAll().FirstOrDefault(l => l.ISOName.Equals(isoName, StringComparison.InvariantCultureIgnoreCase));

        /// <summary>
        /// Matches on the numeric LCID only, so cultures that share an LCID resolve to the same
        /// language.
        /// </summary>
        public Language? GetByCultureInfo(CultureInfo cultureInfo)
            => GetAll().FirstOrDefault(l => l.LCID == cultureInfo.LCID);
    }
}
