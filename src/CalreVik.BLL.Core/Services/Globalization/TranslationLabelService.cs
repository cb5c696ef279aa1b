/*
 * Keeps translation labels in a cache shared under a single key, filled from the repository, and
 * writes every save or delete to both the repository and that cache. Reads go through the cache
 * service, and the loader it is given is always the repository's full GetAll, so any load brings
 * in the whole table. Writes validate first, then persist, then copy the repository id back onto
 * the BLL object and update the cache. Finally they raise a change event on the entity events hub
 * with the acting user.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Events;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Globalization
{
    public class TranslationLabelService : ITranslationLabelService
    {
        private readonly TranslationLabelsRecordDALToBLLMapper _mapper;
        private readonly ILanguageService _languageService;
        private readonly EntityEventsHub _entityEventsHub;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ITranslationLabelsRecordRepository _repository;
        /// <summary>
        /// One key for the whole label collection, so reads, per-item cache updates and ClearCache
        /// all work on the same cached set.
        /// </summary>
        private const string CacheableItemKey = "TranslationLabelsCollectionKey";

        public TranslationLabelService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            ITranslationLabelsRecordRepository repository,
            TranslationLabelsRecordDALToBLLMapper mapper,
            ILanguageService languageService,
            EntityEventsHub entityEventsHub
            )
        {
            this._cacheService = cacheService;
            this._repository = repository;
            this._mapper = mapper;
            this._languageService = languageService;
            this._entityEventsHub = entityEventsHub;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        #region Normal Operations

        public IEnumerable<TranslationLabel> GetAll()
        {
            // The mapper turns repository records into labels, and e => e.Id is the index the
            // cache uses for lookups.
            return this._cacheService
                .GetEnumerable(
                    CacheableItemKey,
                    () => this._repository.GetAll(),
                    this._mapper,
                    e => e.Id);
        }

        public TranslationLabel GetById(long id, bool allowNonExisting = false)
        {
            // Even a single-id lookup passes the full GetAll loader, so a cache miss on an empty
            // cache loads every record. allowNonExisting is passed straight to the cache service,
            // which decides what an unknown id returns.
            return this._cacheService
                .GetItem(
                    CacheableItemKey,
                    () => this._repository.GetAll(),
                    this._mapper,
                    e => e.Id,
                    id,
                    allowNonExisting);
        }

        #endregion Normal Operations

        #region Cache

        public void ClearCache()
        {
            // Drops the whole cached collection, so the next read reloads everything from the
            // repository.
            this._cacheService.Cleanup(CacheableItemKey);
        }

        #endregion Cache

        #region Save

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public void Save(TranslationLabel translationLabel, IUserInfos user = null)
        {
            Logger.Trace("Attempts to save TranslationLabel with id " + translationLabel.Id);

            // Read before the save, because the Id is overwritten afterward; the event then
            // reports Create or Update from the label's state before this call.
            var isNew = translationLabel.IsNew;

            var anomalies = this.GetViolationsBeforeSave(translationLabel).ToList();

            // Validation failure throws before the mapper or repository is touched, so nothing is
            // persisted or cached.
            if (anomalies.Any())
            {
                throw new DataValidationException(
                    translationLabel.PrintableIdentifier,
                    "The object can't be saved with its current values",
                   anomalies);
            }

            var dalObj = this._mapper.ReverseMap(translationLabel);

            this._repository.Save(dalObj);
            // The repository fills TranslationLabelId on the DAL object; copying it back lets a
            // new label carry its database id and be cached under it.
            translationLabel.Id = dalObj.TranslationLabelId;
            this._cacheService.AddOrUpdateItem(CacheableItemKey, translationLabel.Id, translationLabel);

            this._entityEventsHub.OnGenericEntityChange(
                this,
                translationLabel,
                isNew ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update,
                user);
        }

        public void SaveList(IList<TranslationLabel> translationLabels, IUserInfos user = null)
        {
            // Every item is validated before any write, so one invalid label rejects the whole
            // list and nothing is saved.
            foreach (var toSave in translationLabels)
            {
                var anomalies = this.GetViolationsBeforeSave(toSave).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(
                        toSave.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        anomalies);
                }
            }

            // Results are paired with inputs by index below, so this relies on ReverseMapList
            // keeping the input order.
            var dal = this._mapper.ReverseMapList(translationLabels);
            this._repository.SaveList(dal);

            for (var i = 0; i < dal.Count; i++)
            {
                var translationLabel = translationLabels[i];
                var dalObj = dal[i];

                var isNew = translationLabel.IsNew;

                // These checks run after the repository SaveList has already returned. If one
                // throws at index i, the labels before i are already cached and have had their
                // events raised.
                if (dalObj == null)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(
                        Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.UNEXPECTED_EXCEPTION_FROM_APPLICATION,
                        "Null object returned from DAL after Save");
                }

                if (dalObj.TranslationLabelId == default(long))
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(
                        Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.UNEXPECTED_EXCEPTION_FROM_APPLICATION,
                        "Null id or default value id returned from DAL after Save");
                }

                // An existing label must keep its id. For example, a label with Id 5 paired with a
                // DAL record saved as 7 throws. A new label with a null Id simply takes whatever
                // id the DAL assigned, such as 12.
                if (translationLabel.Id.HasValue && translationLabel.Id != dalObj.TranslationLabelId)
                {
                    throw new Framework.Exceptions.Technical.TechnicalException(
                        Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.UNEXPECTED_EXCEPTION_FROM_APPLICATION,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                translationLabel.Id = dalObj.TranslationLabelId;
                this._cacheService.AddOrUpdateItem(CacheableItemKey, translationLabel.Id, translationLabel);

                this._entityEventsHub.OnGenericEntityChange(
                    this,
                    translationLabel,
                    isNew ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update,
                    user);
            }
        }
        #endregion Save

        #region Delete

        public void DeletePhysical(TranslationLabel translationLabel, IUserInfos user = null)
        {
            Logger.Trace("Attempts to delete TranslationLabel with id " + translationLabel?.Id);

            if (translationLabel == null)
            {
                throw new ArgumentNullException(nameof(translationLabel));
            }

            if (!translationLabel.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TranslationLabel object with primary key = null");
            }

            // Deletion goes through a freshly loaded repository record rather than a mapped copy,
            // and a missing row throws before anything is removed.
            var dalItem = this._repository.GetById(translationLabel.Id.Value);
            if (dalItem == null)
            {
                throw new Exception("The DAL object TranslationLabel with Id " + translationLabel.Id + " does not exist");
            }

            this._repository.Delete(dalItem);

            this._cacheService.RemoveItem<long?, TranslationLabel>(CacheableItemKey, translationLabel.Id);
            // Clearing the Id makes the caller's object read as unsaved after deletion. The Delete
            // event receives it with a null Id.
            translationLabel.Id = null;

            this._entityEventsHub.OnGenericEntityChange(
                this,
                translationLabel,
                EntityChangeTypeEnum.Delete,
                user);
        }

        public void DeletePhysical(long translationLabelId, IUserInfos user = null)
        {
            // Builds a stub that carries only the id, which the label constructor needs the
            // language service for. The existence check and the event then work on this stub.
            var translationLabel = new TranslationLabel(this._languageService)
            {
                Id = translationLabelId
            };
            this.DeletePhysical(translationLabel, user);
        }

        public void DeleteListPhysical(IList<TranslationLabel> translationLabels, IUserInfos user = null)
        {
            if (translationLabels == null)
            {
                throw new ArgumentNullException(nameof(translationLabels));
            }

            // The null-id check comes before the empty-list check. An empty list passes both and
            // returns without calling the repository, the cache or the hub.
            if (translationLabels.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete TranslationLabel object with primary key = null");
            }

            if (!translationLabels.Any()) { return; }

            Logger.Trace("Attempts to delete a list of " + translationLabels.Count + " translationLabels");
            // Unlike the single delete, nothing here checks that the rows exist; the labels are
            // mapped directly and handed to DeleteList.
            var dal = this._mapper.ReverseMapList(translationLabels);
            this._repository.DeleteList(dal);

            foreach (var translationLabel in translationLabels)
            {
                this._cacheService.RemoveItem<long?, TranslationLabel>(CacheableItemKey, translationLabel.Id);
                translationLabel.Id = null;

                this._entityEventsHub.OnGenericEntityChange(
                    this,
                    translationLabel,
                    EntityChangeTypeEnum.Delete,
                    user);
            }
        }
        #endregion Delete

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(TranslationLabel translationLabel)
        {
            return translationLabel.Validate(this._modelAnomalyFactory);
        }

        public IEnumerable<TranslationLabel> GetAllForItem(TranslationItem item)
        {
            // Scans every cached label on each call, keeping those whose TranslationItem matches
            // item under EntityByIdEqualityComparer.Instance.
            return this.GetAll().Where(l => EntityByIdEqualityComparer.Instance.Equals(l.TranslationItem, item));
        }
    }
}
