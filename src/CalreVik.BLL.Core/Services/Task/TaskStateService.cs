/*
 * Serves the states a task can be in from a shared indexed cache filled with the repository's full
 * list and indexed by Id. Writes validate first, store through the mapper and repository, copy the
 * stored id back and update the cache entry; deletes remove the record, drop the cache entry and
 * clear the element's Id. Finding the starting state and a state by name both scan the cached
 * collection.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Mapping.DALToBLL.Task;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Task;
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

namespace CalreVik.BLL.Core.Services.Task
{
    /// <summary>
    /// Cached access to the states a task can be in.
    /// </summary>
    public class TaskStateService : ITaskStateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly TaskStatesRecordDALToBLLMapper _mapper;
        private readonly ITaskStatesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// The single key shared by every cache call here, so all reads and writes act on the same
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "TaskStateCollectionKey";

        public TaskStateService(
            CacheServiceIndexedList cacheService,
            ITaskStatesRecordRepository repository,
            TaskStatesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        public IEnumerable<TaskState> GetAll()
        {
            // Hands the cache service a loader delegate, the mapper and the Id selector; no query
            // runs on this line itself.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// allowNonExisting defaults to true here and is passed to the cache service as given;
        /// DeletePhysical(long) passes false explicitly.
        /// </summary>
        public TaskState GetById(long id, bool allowNonExisting = true)
        {
            return _cacheService.GetItem<TaskStatesRecord, TaskState, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(TaskState element)
        {
            Logger.Trace("Attempts to save TaskState with id " + element.Id);
            // All errors are collected before the throw, and nothing is written when any exists.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The cache is updated after the repository save, under the id read back from the
            // mapped record.
            element.Id = elementDAL.TaskStateId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<TaskState> elements)
        {
            // Every state is validated before any write, so one invalid state leaves the whole
            // list unsaved.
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

            // Pairs listDAL[i] with elements[i] by position, relying on ReverseMapList keeping
            // order and count; these checks run after the repository save, so a throw leaves the
            // earlier states with ids and cache entries.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].TaskStateId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // A state that had an id must get the same one back: ids 3 and null stored as 3
                // and 11 leave the states with 3 and 11, while a stored 6 for the first throws.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].TaskStateId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].TaskStateId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(TaskState element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(TaskState element)
        {
            Logger.Trace("Attempts to delete TaskState with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TaskState object with primary key = null");
            }

            // Re-reading the record makes an id unknown to the repository fail with DoesNotExist
            // before any change.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object TaskState with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, TaskState>(CacheableItemKey, element.Id);
            // With Id cleared the element reads as unsaved, so deleting it again throws
            // ArgumentException.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<TaskState> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check comes before the empty check; an empty list then returns with no
            // logging or repository call.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete TaskState object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " TaskState");
            // Records are mapped back from the elements, not re-read, so no per-element existence
            // check is made.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, TaskState>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        /// <summary>
        /// The state a new task starts in, or null when no state is flagged as start.
        /// </summary>
        public TaskState GetStartingState()
        {
            // Comparing with true treats a null flag as not start; if several states are flagged,
            // the first in cache order wins.
            return GetAll().FirstOrDefault(s => s.IsStart == true);
        }

        public TaskState GetByName(string taskStateName)
        {
            // Matching is left to TaskState.Is; null when no state matches.
            return GetAll().FirstOrDefault(s => s.Is(taskStateName));
        }
    }
}
