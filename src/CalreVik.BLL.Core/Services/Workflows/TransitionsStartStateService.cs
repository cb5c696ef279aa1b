/*
 * Business service for TransitionsStartState entities that reads through a keyed cache and writes
 * through a repository. Reads load the whole repository collection into the cache under one key
 * and then filter it in memory. Saves validate, reverse-map to DAL records, persist, copy the
 * generated id back onto the BLL object and put it in the cache. Deletes remove records from the
 * repository, drop them from the cache and set the object's Id to null. MergeListStartStates uses
 * the read, save and delete paths to make a transition's stored start states match a given list of
 * state ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Workflows
{
    public class TransitionsStartStateService : ITransitionsStartStateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly TransitionsStartStatesRecordDALToBLLMapper _mapper;
        private readonly ITransitionsStartStatesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Every method shares this single cache key, and the items under it are indexed by entity
        /// Id.
        /// </summary>
        private const string CacheableItemKey = "TransitionsStartStateCollectionKey";

        public TransitionsStartStateService(
            CacheServiceIndexedList cacheService,
            ITransitionsStartStatesRecordRepository repository,
            TransitionsStartStatesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        public IEnumerable<TransitionsStartState> GetAll()
        {
            // Passes the cache a loader for the full repository collection, the mapper and the Id
            // selector, so a cache miss fills the whole collection in one call.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public IEnumerable<TransitionsStartState> GetByTransitionId(long id)
        {
            // Filters the full cached collection in memory; Where is lazy, so the filter runs each
            // time the result is enumerated.
            return GetAll().Where(e => e.TransitionId == id);
        }

        public IEnumerable<TransitionsStartState> GetByStateId(long id)
        {
            return GetAll().Where(e => e.StateId == id);
        }

        public IEnumerable<TransitionsStartState> GetByStatesIds(IList<long> ids)
        {
            // Entries with a null StateId are skipped; ids.Contains is evaluated once per cached
            // entry during enumeration.
            return GetAll().Where(e => e.StateId.HasValue && ids.Contains(e.StateId.Value));
        }

        public TransitionsStartState GetById(long id, bool allowNonExisting = true, bool forceReload = false)
        {
            // forceReload refreshes only this one item, and only if the collection is already
            // cached; if it is not cached, the GetItem call below loads everything anyway. If the
            // repository returns null, any cached copy is left as it is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var itemBLL = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, itemBLL.Id, itemBLL);
                }
            }

            return _cacheService.GetItem<TransitionsStartStatesRecord, TransitionsStartState, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(TransitionsStartState transitionsStartState)
        {
            Logger.Trace("Attempts to save TransitionsStartState with id " + transitionsStartState.Id);
            // ToList materialises the errors so Any and the exception use the same results without
            // running Validate twice.
            var modelErrors = ValidateBeforeSave(transitionsStartState).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(transitionsStartState.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var transitionsStartStateDAL = _mapper.ReverseMap(transitionsStartState);
            _repository.Save(transitionsStartStateDAL);

            // Relies on the repository having set TransitionsStartStatesId on the DAL record
            // during Save.
            transitionsStartState.Id = transitionsStartStateDAL.TransitionsStartStatesId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, transitionsStartState.Id, transitionsStartState);
        }

        public void SaveList(IList<TransitionsStartState> transitionsStartStates)
        {
            // Every item is validated before anything is written, so one invalid item aborts the
            // whole list with nothing persisted.
            foreach (var transitionsStartState in transitionsStartStates)
            {
                var modelErrors = ValidateBeforeSave(transitionsStartState).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(transitionsStartState.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            // Materialised so index i in the DAL list matches index i in the input; the loop below
            // depends on the mapper keeping order and length.
            var listTransitionsStartStatesDAL = _mapper.ReverseMapList(transitionsStartStates).ToList();
            _repository.SaveList(listTransitionsStartStatesDAL);

            for (int i = 0; i < listTransitionsStartStatesDAL.Count; i++)
            {
                if (listTransitionsStartStatesDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listTransitionsStartStatesDAL[i].TransitionsStartStatesId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // Items that already have an Id must get the same id back, while new items with a
                // null Id take the generated one. For example, input Id 7 with DAL id 9 throws.
                // Items before the failing index are already updated and cached.
                if (transitionsStartStates[i].Id.HasValue && transitionsStartStates[i].Id != listTransitionsStartStatesDAL[i].TransitionsStartStatesId
                )
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                transitionsStartStates[i].Id = listTransitionsStartStatesDAL[i].TransitionsStartStatesId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, transitionsStartStates[i].Id, transitionsStartStates[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(TransitionsStartState transitionsStartState)
        {
            return transitionsStartState.Validate(_modelAnomalyFactory);
        }

        public void MergeListStartStates(long transitionId, IList<long> startStatesIds)
        {
            if (startStatesIds == null) return;
            // Example: existing start states {1, 2} and requested {2, 3} create state 3 and delete
            // state 1.
            var StartStates = GetByTransitionId(transitionId);
            // Builds new start states only for requested ids not already linked to the transition;
            // StartStates is lazy and is re-queried for each candidate.
            var empty = startStatesIds.Select(stateId => new TransitionsStartState() { TransitionId = transitionId, StateId = stateId }).Where(v =>
                !StartStates.Select(e => e.StateId).Contains(v.StateId)).ToList();
            // Saving first adds the new items to the cache, so the lazy StartStates query below
            // sees them too, but they are in startStatesIds and are not removed.
            SaveList(empty);
            // Removes existing links whose StateId is null or not among the requested ids; ToList
            // fixes the set before deletion changes the cache.
            var remove = StartStates.Where(s => !s.StateId.HasValue || !startStatesIds.Contains(s.StateId.Value)).ToList();
            DeleteListPhysical(remove);
        }

        public void DeletePhysical(TransitionsStartState transitionsStartState)
        {
            // The null-conditional lets the trace run before the null check without throwing.
            Logger.Trace("Attempts to delete TransitionsStartState with id " + transitionsStartState?.Id);
            if (transitionsStartState == null)
            {
                throw new ArgumentNullException(nameof(transitionsStartState));
            }
            if (!transitionsStartState.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TransitionsStartState object with primary key = null");
            }

            // Re-reads the record from the repository instead of reverse-mapping, so an id with no
            // stored record raises DoesNotExist.
            var transitionsStartStateDAL = _repository.GetById(transitionsStartState.Id.Value);
            if (transitionsStartStateDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object TransitionsStartState with Id " + transitionsStartState.Id + " does not exist");
            }
            _repository.Delete(transitionsStartStateDAL);

            _cacheService.RemoveItem<long?, TransitionsStartState>(CacheableItemKey, transitionsStartState.Id);
            // Clearing the Id marks the object as no longer persisted.
            transitionsStartState.Id = null;
        }

        public void DeletePhysical(long transitionsStartStateId)
        {
            // A stub holding only the Id is enough, because the overload below looks the record up
            // by Id.
            var transitionsStartState = new TransitionsStartState() { Id = transitionsStartStateId };
            DeletePhysical(transitionsStartState);
        }

        public void DeleteListPhysical(IList<TransitionsStartState> transitionsStartStates)
        {
            if (transitionsStartStates == null)
            {
                throw new ArgumentNullException(nameof(transitionsStartStates));
            }
            // The Id check runs before the empty check, so an empty list passes both and returns
            // without logging or calling the repository.
            if (transitionsStartStates.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete TransitionsStartState object with primary key = null");
            }
            if (!transitionsStartStates.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + transitionsStartStates.Count + " transitionsStartStates");
            // Unlike the single delete, records are reverse-mapped from the BLL objects and are
            // not checked for existence first.
            var transitionsStartStateDAL = _mapper.ReverseMapList(transitionsStartStates).ToList();
            _repository.DeleteList(transitionsStartStateDAL);
            foreach (var transitionsStartState in transitionsStartStates)
            {
                _cacheService.RemoveItem<long?, TransitionsStartState>(CacheableItemKey, transitionsStartState.Id);
                transitionsStartState.Id = null;
            }
        }
    }
}
