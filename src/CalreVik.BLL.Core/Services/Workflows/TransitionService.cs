/*
 * Serves the transitions of workflows from a cached, id-indexed collection and writes them through
 * the repository. It uses the same validate, save, copy-id-back and update-cache flow as
 * TransitionActionService. All query methods filter the cached GetAll collection in memory. The
 * start-state service supplies the links from states to transitions, which
 * GetNextTransitionsOfStates turns into distinct transition ids before resolving them through
 * GetByIds. The single-state and single-workflow lookups are thin wrappers over these.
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
    /// Cached access to the transitions of the workflows.
    /// </summary>
    public class TransitionService : ITransitionService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly TransitionsRecordDALToBLLMapper _mapper;
        private readonly ITransitionsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ITransitionsStartStateService _transitionsStartStateService;

        private const string CacheableItemKey = "TransitionCollectionKey";

        public TransitionService(
            CacheServiceIndexedList cacheService,
            ITransitionsRecordRepository repository,
            TransitionsRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory,
            ITransitionsStartStateService transitionsStartStateService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
            _transitionsStartStateService = transitionsStartStateService;
        }

        public IEnumerable<Transition> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public Transition GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload only refreshes an already cached collection. A row the repository no
            // longer has leaves the cached copy in place.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var itemBLL = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, itemBLL.Id, itemBLL);
                }
            }

            return _cacheService.GetItem<TransitionsRecord, Transition, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(Transition element)
        {
            Logger.Trace("Attempts to save Transition with id " + element.Id);
            // Validation errors throw before mapping, so an invalid transition reaches neither the
            // repository nor the cache.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // A new transition takes the id the repository stored on the DAL object, and the same
            // instance is cached under it.
            element.Id = elementDAL.TransitionId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<Transition> elements)
        {
            // All elements are validated before any save, so one invalid transition rejects the
            // whole list.
            foreach (var element in elements)
            {
                var modelErrors = ValidateBeforeSave(element).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.SaveList(listDAL);

            // Elements and saved DAL objects are paired by index. A null object, a zero id, or an
            // id that differs from one the element already had throws TechnicalException. Elements
            // before the failing index have already been updated and cached.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].TransitionId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].TransitionId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].TransitionId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(Transition element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(Transition element)
        {
            Logger.Trace("Attempts to delete Transition with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete Transition object with primary key = null");
            }

            // The stored row is reloaded and deleted rather than the mapped element. A row that no
            // longer exists throws DoesNotExist and leaves the cache untouched.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object Transition with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, Transition>(CacheableItemKey, element.Id);
            // With its id cleared, the element reads as unsaved.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            // The id is resolved through the cache with allowNonExisting false before deleting.
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<Transition> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // A null id anywhere rejects the whole list before the empty check; an empty list then
            // returns with no repository call.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Transition object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " Transition");
            // The mapped elements are deleted directly, without reloading each row.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, Transition>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        /// <summary>
        /// A transition belongs to the workflow of the state it arrives at.
        /// </summary>
        public IEnumerable<Transition> GetByWorkflowId(long workflowId)
        {
            // A transition without an arrival state never matches, because the lifted comparison
            // of null with workflowId is false. Deleted transitions are not filtered out here.
            return GetAll().Where(t => t.ArrivalState?.WorkflowId == workflowId);
        }

        /// <summary>
        /// Transitions that can start from the given state, through their start-state links;
        /// deleted transitions are left out.
        /// </summary>
        public IEnumerable<Transition> GetNextTransitionsOfState(long stateId)
        {
            return GetNextTransitionsOfStates(new List<long> { stateId });
        }

        public IEnumerable<Transition> GetNextTransitionsOfStates(List<long> stateIds)
        {
            // Links without a transition id are dropped and duplicates removed, so a transition
            // reachable from several states appears once. Example: states [10, 11] with links T1
            // from 10, T1 from 11 and T2 from 11 give ids [T1, T2].
            var transitionIds = _transitionsStartStateService.GetByStatesIds(stateIds)
                .Where(e => e.TransitionId.HasValue)
                .Select(e => e.TransitionId.Value)
                .Distinct()
                .ToList();
            // Ids are resolved from the cache, so ids absent from it are simply missing from the
            // result.
            return GetByIds(transitionIds).Where(t => !t.IsDeleted);
        }

        /// <summary>
        /// The start transition of a workflow, or null when it has none.
        /// </summary>
        public Transition GetInitialTransitionOfWorkflow(long workflowId)
        {
            // If several non-deleted start transitions exist, the first in cache order is
            // returned.
            return GetByWorkflowId(workflowId).FirstOrDefault(t => t.IsStart && !t.IsDeleted);
        }

        public IEnumerable<Transition> GetByIds(List<long> transitionIds)
        {
            // Unsaved transitions with a null id are never returned. Each cached transition is
            // checked against the id list with a linear Contains.
            return GetAll().Where(t => t.Id.HasValue && transitionIds.Contains(t.Id.Value));
        }

        /// <summary>
        /// A label matches the internal name or the translated label, ignoring case; currentId
        /// excludes the transition being edited.
        /// </summary>
        public bool Exists(long workflowId, string label, long? currentId)
        {
            // With currentId null, every saved transition can match, because its id differs from
            // null. Example: label "approve" matches a transition named "APPROVE" or labelled
            // "Approve" unless that transition's id equals currentId. Deleted transitions also
            // take part in the check.
            return GetByWorkflowId(workflowId).Any(t => (string.Equals(t.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(t.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && t.Id != currentId);
        }
    }
}
