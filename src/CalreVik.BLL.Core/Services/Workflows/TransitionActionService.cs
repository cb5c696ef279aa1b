/*
 * Keeps the links between transitions and the actions they run, reading them from a cached,
 * id-indexed collection and writing them through the repository. GetAll and GetById hand the cache
 * the key, a loader over the whole repository table, the mapper and an id selector. Every write
 * follows the same path: validate, save through the repository, copy the stored id back onto the
 * business object, then put that same object into the cache so later reads return it. Deletes
 * remove the row, drop the cache entry and null the id. MergeListActions combines the transition
 * query, SaveList and DeleteListPhysical to make a transition's links match a list of action ids.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Workflows
{
    /// <summary>
    /// Cached access to the actions run by the transitions.
    /// </summary>
    public class TransitionActionService : ITransitionActionService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly TransitionActionsRecordDALToBLLMapper _mapper;
        private readonly ITransitionActionsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IActionService _actionService;

        /// <summary>
        /// One cache collection key is shared by every method here, so ClearCache drops everything
        /// the reads and writes use.
        /// </summary>
        private const string CacheableItemKey = "TransitionActionCollectionKey";

        public TransitionActionService(
            CacheServiceIndexedList cacheService,
            ITransitionActionsRecordRepository repository,
            TransitionActionsRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory,
            IActionService actionService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
            _actionService = actionService;
        }

        public IEnumerable<TransitionAction> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public TransitionAction GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload refreshes one entry only when the collection is already cached. The
            // fresh row is mapped and overwrites the cached copy before the normal lookup below.
            // If the repository has no row, the cached entry is left as it is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var itemBLL = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, itemBLL.Id, itemBLL);
                }
            }

            // The lookup receives the full-table loader as well as the id, and allowNonExisting is
            // passed through unchanged.
            return _cacheService.GetItem<TransitionActionsRecord, TransitionAction, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(TransitionAction element)
        {
            Logger.Trace("Attempts to save TransitionAction with id " + element.Id);
            // Validation runs before any mapping or repository call, so an invalid element throws
            // DataValidationException with all its errors and nothing is written.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The id is read back from the saved DAL object, so a new element with a null id gets
            // the id the repository stored. The same BLL instance is then cached under that id.
            element.Id = elementDAL.TransitionActionId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<TransitionAction> elements)
        {
            // Every element is validated before anything is saved, so one invalid element rejects
            // the whole list and the repository is never called.
            foreach (var element in elements)
            {
                var modelErrors = ValidateBeforeSave(element).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            // An empty list still reaches the repository; the loop below then has nothing to do.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.SaveList(listDAL);

            // Saved DAL objects are paired with elements by index, so the repository must keep the
            // list order. Example: elements[1] has id 5 but listDAL[1] comes back with 7, so a
            // TechnicalException is thrown, while elements[0] has already been given its id and
            // cached.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].TransitionActionId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].TransitionActionId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].TransitionActionId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(TransitionAction element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(TransitionAction element)
        {
            Logger.Trace("Attempts to delete TransitionAction with id " + element?.Id);
            // The trace above uses element?.Id so it can log before this null check throws.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TransitionAction object with primary key = null");
            }

            // The row is reloaded by id and that loaded object is deleted, so a partly filled
            // element still deletes the stored row. A missing row throws DoesNotExist before the
            // cache is touched.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object TransitionAction with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, TransitionAction>(CacheableItemKey, element.Id);
            // With its id cleared, the element reads as unsaved afterwards.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            // Resolves the id through the cache with allowNonExisting false, then deletes through
            // the object overload above.
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<TransitionAction> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check runs before the empty check; an empty list then returns without
            // touching the repository or the cache.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete TransitionAction object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " TransitionAction");
            // Unlike DeletePhysical, the rows are not reloaded: the mapped elements themselves are
            // handed to the repository.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, TransitionAction>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        public IEnumerable<TransitionAction> GetByTransitionId(long transitionId)
        {
            // Filters the whole cached collection in memory; the query is lazy, so it is evaluated
            // again on each enumeration.
            return GetAll().Where(e => e.TransitionId == transitionId);
        }

        /// <summary>
        /// Makes the actions of the transition those of actionsIds: missing links are added, in
        /// list order, and links to other actions are deleted. A null list changes nothing.
        /// </summary>
        public void MergeListActions(long transitionId, IList<long> actionsIds)
        {
            if (actionsIds == null) return;
            // The current links are captured before saving, so links added below can never be
            // picked for removal.
            var actions = GetByTransitionId(transitionId).ToList();
            // The position in actionsIds becomes the ExecutionOrder of a new link, and existing
            // links keep their order. Example: current actions {1, 2} and actionsIds [2, 3] add
            // action 3 with ExecutionOrder 1, remove action 1 and leave action 2 untouched. An id
            // that is listed twice and not yet linked gives two new links.
            var added = actionsIds
                .Select((actionId, index) => new TransitionAction(_actionService) { TransitionId = transitionId, ActionId = actionId, ExecutionOrder = index })
                .Where(v => !actions.Select(e => e.ActionId).Contains(v.ActionId))
                .ToList();
            // Saving runs first, so a validation failure stops the merge before anything is
            // deleted. An empty added list still reaches the repository through SaveList, while an
            // empty removed list returns early in DeleteListPhysical.
            SaveList(added);
            var removed = actions.Where(a => !actionsIds.Contains(a.ActionId.Value)).ToList();
            DeleteListPhysical(removed);
        }
    }
}
