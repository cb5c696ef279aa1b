/*
 * Serves workflow State entities to the business layer by reading through an indexed cache keyed
 * by id and writing through a repository, with a mapper converting between DAL records and BLL
 * states. Full-list and single-item reads go through the cache service, which fills itself from
 * the repository on first use. Workflow-scoped, expiration and metadata-type queries go to the
 * repository directly and bypass the cache. Saves validate the states that are not being deleted,
 * persist them, copy the DAL-generated id back onto the BLL object and refresh the cache entry.
 * Physical deletes remove the record, evict it from the cache and null the id.
 */
using System.Linq.Expressions;
using LinqKit;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using NLog;

// ReSharper disable once CheckNamespace
namespace CalreVik.BLL.Core.Services.Workflows
{
    public class StateService : IStateService
    {
        #region Constantes

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion Constantes

        #region Attributs

        private readonly StatesRecordDALToBLLMapper _mapper;
        private readonly IStatesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Every read, update and eviction in this class goes through this single key, so
        /// ClearCache drops the whole cached state collection at once.
        /// </summary>
        private const string CacheableItemKey = "StateCollectionKey";

        #endregion Attributs

        #region Constructeurs

        public StateService(CacheServiceIndexedList cacheService, IStatesRecordRepository repository, StatesRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory, IEntityTranslationProvider entityTranslationProvider, IMetadataTypesWorkflowService metadataTypesWorkflowService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _entityTranslationProvider = entityTranslationProvider;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _cacheService = cacheService;
        }

        #endregion Constructeurs

        #region Méthodes publiques

        public IEnumerable<State> GetAll()
        {
            // On the first call the cache loads every non-deleted record, maps it with _mapper and
            // indexes it by Id. Later calls are answered from the cache.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAllNonDeleted(), _mapper, e => e.Id);
        }

        public State GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A reload only happens when the collection is already cached. Otherwise GetItem below
            // loads the whole set anyway. If the repository no longer has the record, the cached
            // copy is left as it was.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var recordFromDal = _repository.GetById(id);

                if (recordFromDal != null)
                {
                    var reloadedFromDal = _mapper.Map(recordFromDal);

                    _cacheService.AddOrUpdateItem(CacheableItemKey, reloadedFromDal.Id, reloadedFromDal);
                }
            }

            // If the collection is not cached yet, it is filled from _repository.GetAll().
            // allowNonExisting is passed through to decide what happens when the id is absent.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        /// <summary>
        /// Ids missing from the cache are silently skipped, and the result follows cache order, not
        /// the order of stateIds.
        /// </summary>
        public List<State> GetByIds(List<long> stateIds) => GetAll().Where(mt => stateIds.Contains(mt.Id.Value)).ToList();

        public List<State> GetAllPossibleStateForMetadataType(long metadataTypeId)
        {
            var possibleStates = new List<State>();

            // Distinct stops a workflow linked to the metadata type several times from adding its
            // states more than once. A null WorkflowId reaches GetValueOrThrow.
            foreach (var workflowId in _metadataTypesWorkflowService.GetByMetadataTypeId(metadataTypeId).Select(x => x.WorkflowId).Distinct())
            {
                var states = GetByWorkflowId(workflowId.GetValueOrThrow());
                possibleStates.AddRange(states);
            }

            return possibleStates;
        }

        public List<State> GetStatesWithAutomaticTransitions()
        {
            // A state qualifies only when both the expiration transition and the day count are
            // set. There is no DeleteTime filter here.
            var statesWithAutomaticTransitions = _repository.GetList(s => s.ExpirationTransitionId != null && s.DaysBeforeExpiration != null);

            return _mapper.MapList(statesWithAutomaticTransitions);
        }

        public void ClearCache() => _cacheService.Cleanup(CacheableItemKey);

        /// <summary>
        /// Save the State in DAL
        /// </summary>
        /// <param name="state">The State</param>
        public void Save(State state)
        {
            StatesRecord dalRecord;

            // Only states that are not being deleted are validated, so a state that fails
            // validation can still be logically deleted.
            if (state.DeleteAtNextSave == false)
            {
                Logger.Trace("Attempts to save State with id " + state.Id);

                var listErrors = ValidateBeforeSave(state).ToList();

                if (listErrors.Any())
                {
                    throw new DataValidationException(state.PrintableIdentifier, "The object can't be saved with its current values", listErrors);
                }
            }
            else
            {
                Logger.Trace("Attempts to logical delete State with id " + state.Id);
            }

            dalRecord = _mapper.ReverseMap(state);

            _repository.Save(dalRecord);

            // After a logical delete, the id is nulled and the flag reset, so a later Save does
            // not repeat the deletion. The cache is not touched on this branch.
            if (state.DeleteAtNextSave)
            {
                state.Id = null;
                state.DeleteAtNextSave = false;
            }
            else
            {
                // A new state receives its DAL-generated id here, and the cache entry is then
                // indexed under that id.
                state.Id = dalRecord.StateId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, state.Id, state);
            }
        }

        /// <summary>
        /// Save a list of State in DAL
        /// </summary>
        /// <param name="states">The list of State</param>
        public void SaveList(IList<State> states)
        {
            List<StatesRecord> dalRecords;

            // Every non-deleted element is validated before anything is persisted, so one invalid
            // element aborts the whole batch with nothing written.
            foreach (var element in states.Where(u => u.DeleteAtNextSave == false))
            {
                var listErrors = ValidateBeforeSave(element).ToList();

                if (listErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier, "The object can't be saved with its current values", listErrors);
                }
            }

            dalRecords = _mapper.ReverseMapList(states);

            _repository.SaveList(dalRecords);

            //Réassigne les Ids renvoyés par la DAL
            for (var i = 0; i < dalRecords.Count; i++)
            {
                // Pairing by index assumes ReverseMapList and SaveList keep the states' order and
                // count. Example: states [A with Id 5, B with null Id] return records with ids [5,
                // 12], so B gets 12. If A's record came back as 7, the mismatch check throws.
                // Elements flagged for deletion are also re-cached in this loop.
                if (dalRecords[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ExceptionCaught, "Null object returned from DAL after Save");
                }

                if (dalRecords[i].StateId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ExceptionCaught, "Null id or default value id returned from DAL after Save");
                }

                if (states[i].Id != null && states[i].Id != dalRecords[i].StateId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ExceptionCaught, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                states[i].Id = dalRecords[i].StateId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, states[i].Id, states[i]);
            }
        }

        public IEnumerable<Framework.ModelValidation.IEntityModelError> ValidateBeforeSave(State state)
        {
            return state.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(State state)
        {
            Logger.Trace("Attempts to delete State with id " + state.Id);

            ArgumentNullException.ThrowIfNull(state);

            if (state.Id == null)
            {
                throw new ArgumentException("Unable to delete State object with primary key = null");
            }

            // The record is fetched again from the repository rather than mapped from the BLL
            // object, so a row that no longer exists raises RecordDoesNotExist instead of reaching
            // Delete.
            var recordToDelete = _repository.GetById(state.Id.Value);

            if (recordToDelete == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.RecordDoesNotExist, "The DAL object State with Id " + state.Id + " does not exist");
            }

            _repository.Delete(recordToDelete);
            _cacheService.RemoveItem<long?, State>(CacheableItemKey, state.Id);
            state.Id = null;
        }

        public void DeletePhysical(long stateId)
        {
            // A stub holding only the Id is enough, because DeletePhysical(State) reads nothing
            // else from it.
            var state = new State(_entityTranslationProvider) { Id = stateId };

            DeletePhysical(state);
        }

        public void DeleteListPhysical(IList<long> stateIds)
        {
            // Each id becomes a stub State, and those stubs are what ReverseMapList converts for
            // the repository's DeleteList.
            DeleteListPhysical(stateIds.Select(e => new State(_entityTranslationProvider) { Id = e }).ToList());
        }

        public void DeleteListPhysical(IList<State> states)
        {
            ArgumentNullException.ThrowIfNull(states);

            // The null-id check runs before the empty check. An empty list then returns without
            // logging or any repository call.
            if (states.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete State object with primary key = null");
            }

            if (!states.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + states.Count + " states");

            var dalObjects = _mapper.ReverseMapList(states);

            _repository.DeleteList(dalObjects);

            foreach (var state in states)
            {
                _cacheService.RemoveItem<long?, State>(CacheableItemKey, state.Id);
                state.Id = null;
            }
        }

        public IEnumerable<State> GetByWorkflowId(long workflowId, bool withDeleted = false)
        {
            // The filters are built as expressions and combined with LinqKit's And so the
            // repository can translate them. Example: GetByWorkflowId(3) becomes WorkflowId == 3
            // && DeleteTime == null unless withDeleted is true.
            Expression<Func<StatesRecord, bool>> filters = (s => s.WorkflowId == workflowId);

            if (!withDeleted)
            {
                filters = filters.And(s => s.DeleteTime == null);
            }

            var statesFromDal = _repository.GetList(filters);

            return _mapper.MapList(statesFromDal);
        }

        public bool Exists(long workflowId, string label, long? currentId)
        {
            // The label matches either the internal name or the translated label, ignoring case.
            // currentId excludes the state being edited. Example: "draft" matches internal name
            // "DRAFT" and returns true unless that state's Id equals currentId.
            return GetByWorkflowId(workflowId).Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
        }

        public bool IsPhysicalDeletable(long stateId)
        {
            // A state is physically deletable only when the repository reports it is not
            // historized.
            return !_repository.IsHistorized(stateId);
        }

        public bool IsAssignedToMetadata(long stateId)
        {
            return _repository.IsAssignedToMetadata(stateId);
        }

        /// <summary>
        /// Returns the first non-deleted state flagged IsStart, or null when the workflow has none.
        /// </summary>
        public State GetInitialState(long workflowId) => GetByWorkflowId(workflowId).FirstOrDefault(e => e.IsStart);

        public IEnumerable<State> GetFinalStatesOfWorkflow(long workflowId) => GetByWorkflowId(workflowId).Where(e => e.IsFinal);

        public IEnumerable<State> GetByExpirationTransitionId(long transitionId)
        {
            // Only non-deleted states pointing at this expiration transition are returned, read
            // directly from the repository without using the cache.
            Expression<Func<StatesRecord, bool>> filters = (e => e.ExpirationTransitionId == transitionId && e.DeleteTime == null);

            return _mapper.MapList(_repository.GetList(filters));
        }

        #endregion Méthodes publiques
    }
}
