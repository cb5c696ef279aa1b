/*
 * Serves workflow Action entities, with reads going through a cache service and writes going to
 * the actions repository. Reads hand the cache a loader that fetches every record from the
 * repository, the DAL-to-BLL mapper and the Id as key. Each save or delete first reaches the
 * repository and then adds, updates or removes the matching cache entry, so the cached collection
 * follows what was written.
 */
namespace CalreVik.BLL.Core.Services.Workflows {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Comparers;
    using CalreVik.BLL.Core.Entities.Workflows;
    using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
    using CalreVik.BLL.Core.ModelValidation;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using CalreVik.DAL.Model;
    using CalreVik.DAL.Repository.Abstractions;
    using CalreVik.Framework.Cache;
    using CalreVik.Framework.Exceptions.Functional;
    using CalreVik.Framework.Exceptions.Technical;
    using CalreVik.Framework.ModelValidation;
    using NLog;
    using Action = CalreVik.BLL.Core.Entities.Workflows.Action;

    public class ActionService : IActionService {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly ActionsRecordDALToBLLMapper _mapper;
        private readonly IActionsRecordRepository _repository;
        /// <summary>
        /// Every cache call in this class uses this key, so reads, writes and ClearCache all act on
        /// the same cached collection.
        /// </summary>
        private const string CacheableItemKey = "WorkflowActionsCollectionKey";

        public ActionService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IActionsRecordRepository repository, ActionsRecordDALToBLLMapper mapper) {
            this._cacheService = cacheService;
            this._repository = repository;
            this._mapper = mapper;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<Action> GetAll() {
            return this._cacheService.GetEnumerable(CacheableItemKey, () => this._repository.GetAll(), this._mapper, e => e.Id);
        }

        public Action GetById(long id, bool allowNonExisting = false, bool forceReload = false) {
            // forceReload only has an effect when the collection is already cached: the record is
            // read again and its mapped form replaces the cached entry before the lookup below.
            // When it is not cached, nothing is refreshed here.
            if (forceReload && this._cacheService.ContainsItemCollection(CacheableItemKey)) {
                var item = this._repository.GetById(id);
                // A record missing from the repository leaves the cache untouched, so the lookup
                // below answers from what was already cached.
                if (item != null) {
                    var mappedObj = this._mapper.Map(item);
                    this._cacheService.AddOrUpdateItem(CacheableItemKey, mappedObj.Id, mappedObj);
                }
            }

            return this._cacheService.GetItem(CacheableItemKey, () => this._repository.GetAll(), this._mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache() {
            this._cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(Action action) {
            Logger.Trace("Attempts to save Action with id " + action.Id);
            // Validation runs before any mapping or repository call, so an invalid action throws
            // with all its errors and nothing is written.
            var errList = this.ValidateBeforeSave(action).ToList();
            if (errList.Any())
                throw new DataValidationException(action.PrintableIdentifier, "The object can't be saved with its current values", errList);

            ActionsRecord item = this._mapper.ReverseMap(action);
            this._repository.Save(item);

            // The repository fills ActionId on the saved record; copying it back gives a new
            // action its generated key, which then keys the cache entry.
            action.Id = item.ActionId;
            this._cacheService.AddOrUpdateItem(CacheableItemKey, action.Id, action);
        }

        public void SaveList(IList<Action> actions) {
            // Every action is validated before the batch is mapped, so one invalid item stops the
            // whole list from being saved.
            foreach (Action action in actions) {
                var errList = this.ValidateBeforeSave(action).ToList();
                if (errList.Any())
                    throw new DataValidationException(action.PrintableIdentifier, "The object can't be saved with its current values", errList);
            }

            List<ActionsRecord> itemList = this._mapper.ReverseMapList(actions);
            this._repository.SaveList(itemList);

            // Records and actions are paired by index, which relies on ReverseMapList keeping the
            // order and count of the input. A null record, a zero id or an id differing from the
            // one an action already had throws a TechnicalException after the repository save,
            // with earlier items already cached.
            for (int i = 0; i < itemList.Count; i++) {
                Action entity = actions[i];
                ActionsRecord item = itemList[i];
                if (item == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnexpectedState, "Null object returned from DAL after Save");
                if (item.ActionId == default(long))
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnexpectedState, "Null id or default value id returned from DAL after Save");
                if (entity.Id != null && entity.Id != item.ActionId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnexpectedState, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                entity.Id =item.ActionId;
                this._cacheService.AddOrUpdateItem(CacheableItemKey, entity.Id, entity);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(Action action) {
            return action.Validate(this._modelAnomalyFactory);
        }

        public void DeletePhysical(Action action) {
            Logger.Trace("Attempts to delete Action with id " + action?.Id);
            if (action == null)
                throw new ArgumentNullException("action");
            if (action.Id==null)
                throw new ArgumentException("Unable to delete Action object with primary key = null");

            // Fetching the record first turns a missing row into EntityToUpdateNotFound; the cache
            // entry is removed and Id cleared only after Delete returns.
            ActionsRecord candidateItem = this._repository.GetById(action.Id.Value);
            if (candidateItem == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityToUpdateNotFound, "The DAL object Action with Id " + action.Id + " does not exist");

            this._repository.Delete(candidateItem);
            this._cacheService.RemoveItem<long?, Action>(CacheableItemKey, action.Id);
            action.Id = null;
        }

        public void DeletePhysical(long actionId) {
            // Only the Id is set, which is all the other overload reads.
            var action = new Action { Id = actionId };
            this.DeletePhysical(action);
        }

        public void DeleteListPhysical(IList<Action> actions) {
            if (actions == null)
                throw new ArgumentNullException("actions");
            // The null-id check runs before the empty check, so one unsaved item fails the whole
            // call before anything is deleted.
            if (actions.Any(e=>e.Id==null))
                throw new ArgumentException("Unable to delete Action object with primary key = null");
            if (!actions.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + actions.Count + " actions");
            List<ActionsRecord> itemList = this._mapper.ReverseMapList(actions);
            this._repository.DeleteList(itemList);

            foreach (Action entity in actions) {
                this._cacheService.RemoveItem<long?, Action>(CacheableItemKey, entity.Id);
                entity.Id = null;
            }
        }

        /// <summary>
        /// Matches label against InternalName or the label, ignoring case, skipping the item whose
        /// Id equals currentId. Editing action 5 as "Approve", a match on action 5 is ignored while
        /// one on action 7 returns true.
        /// </summary>
        public bool Exists(string label, long? currentId) {
            return this.GetAll().Any(
                                     r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
        }

        public Action GetByName(string elementName) {
            return this.GetAll().FirstOrDefault(d => d.Is(elementName));
        }

        public IEnumerable<Action> GetAllOrdered() {
            return this.GetAll().OrderBy(DefaultOrderer.LabelOrderer<Action>());
        }
    }
}
