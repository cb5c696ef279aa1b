using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    /// <summary>
    /// Service implementation for ScheduleExecutionResultMessage
    /// </summary>
    public class ScheduleExecutionResultMessageService : IScheduleExecutionResultMessageService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly ScheduleExecutionResultMessagesRecordDALToBLLMapper _mapper;
        private readonly IScheduleExecutionResultMessagesRecordRepository _repository;

        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The cacheable item key
        /// </summary>
        private const string CacheableItemKey = "ScheduleExecutionResultMessagesCollectionKey";

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleExecutionResultMessageService" /> class.
        /// </summary>
        /// <param name="cacheService">The cache service.</param>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="mapper">The mapper.</param>
        public ScheduleExecutionResultMessageService(CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory, IScheduleExecutionResultMessagesRecordRepository repository, ScheduleExecutionResultMessagesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// Gets all the <see cref="ScheduleExecutionResultMessage" /> objects.
        /// </summary>
        /// <returns>
        /// IEnumerable{ScheduleExecutionResultMessage}.
        /// </returns>
        public IEnumerable<ScheduleExecutionResultMessage> GetAll()
        {
            // The first call loads every record from the repository and maps it into the cache
            // under CacheableItemKey; later calls are served from the cache until ClearCache is
            // called.
            return _cacheService.GetEnumerable(CacheableItemKey, 
                () => _repository.GetAll(), 
                _mapper,
                e => e.Id);
        }
        
        /// <summary>
        /// Gets a ScheduleExecutionResultMessage by its unique id in the database
        /// </summary>
        /// <param name="id">The unique id in the database.</param>
        /// <param name="allowNonExisting">if set to <c>true</c> the function doesn't throw an exception even if there is no such entity.</param>
        /// <param name="forceReload">if set to <c>true</c> the object is forced to reload from db.</param>
        /// <returns>
        /// The single ScheduleExecutionResultMessage with the given id
        /// </returns>
        public ScheduleExecutionResultMessage GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // Only refreshes when the collection is already cached; otherwise the GetItem call
            // below loads the whole table anyway, so a single-row fetch would be wasted. If the
            // row no longer exists in the database, the stale cached entry is left as is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                // Regetting from db
                ScheduleExecutionResultMessagesRecord dalItem = _repository.GetById(id);
                if (dalItem != null)
                {
                    var bllItem = _mapper.Map(dalItem);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllItem.Id, bllItem);
                }
            }

            // Loads the whole collection on first access, keyed by Id, then looks the id up; with
            // allowNonExisting false a missing id is reported by the cache service rather than
            // returned as null.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <summary>
        /// Saves the specified ScheduleExecutionResultMessage in persistence layer
        /// </summary>
        /// <param name="scheduleExecutionResultMessage">The ScheduleExecutionResultMessage.</param>
        public void Save(ScheduleExecutionResultMessage scheduleExecutionResultMessage)
        {
            Logger.Trace("Attempts to save ScheduleExecutionResultMessage with id " + scheduleExecutionResultMessage.Id.ToString());
            
            // ToList forces the lazy validation once, so Any and the exception see the same list
            // of errors.
            var valResult = ValidateBeforeSave(scheduleExecutionResultMessage).ToList();
            if (valResult.Any()) throw new DataValidationException(scheduleExecutionResultMessage.PrintableIdentifier, "The object can't be saved with its current values", valResult);

            // The repository assigns the key on the DAL object, so the generated id has to be
            // copied back before the item is cached under it.
            var dalItem = _mapper.ReverseMap(scheduleExecutionResultMessage);
            _repository.Save(dalItem);
            scheduleExecutionResultMessage.Id = dalItem.ScheduleExecutionResultMessageId;
            // The caller's instance itself is cached, so later changes to it without a Save are
            // visible through GetAll and GetById.
            _cacheService.AddOrUpdateItem(CacheableItemKey, scheduleExecutionResultMessage.Id, scheduleExecutionResultMessage);
        }

        /// <summary>
        /// Saves the specified list of ScheduleExecutionResultMessages in persistence layer
        /// </summary>
        /// <param name="scheduleExecutionResultMessages">The ScheduleExecutionResultMessage.</param>
        public void SaveList(IList<ScheduleExecutionResultMessage> scheduleExecutionResultMessages)
        {
            //Checking validation before saving list to db
            foreach (ScheduleExecutionResultMessage scheduleExecutionResultMessage in scheduleExecutionResultMessages)
            {
                // Every item is validated before anything is written, so one invalid item stops
                // the whole list from reaching the database.
                var valResult = ValidateBeforeSave(scheduleExecutionResultMessage).ToList();
                if (valResult.Any())
                    throw new DataValidationException(scheduleExecutionResultMessage.PrintableIdentifier,
                        "The object can't be saved with its current values", valResult);
            }

            var dalItemList = _mapper.ReverseMapList(scheduleExecutionResultMessages);

            _repository.SaveList(dalItemList);

            //Getting the ids back and updating the cache
            for (int i = 0; i < dalItemList.Count; i++)
            {
                var bllItem = scheduleExecutionResultMessages[i];
                var dalItem = dalItemList[i];
                if (dalItem == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.MappingError,
                        "Null object returned from DAL after Save");
                // A zero id after save means the repository did not assign a key; caching it would
                // put every such item under the same key 0.
                if (dalItem.ScheduleExecutionResultMessageId == default(long))
                    throw new TechnicalException(TechnicalExceptionCodesEnum.MappingError,
                        "Null id or default value id returned from DAL after Save");
                // An item that already had an id must come back with that same id; a different one
                // means the pairing by index is off.
                if (bllItem.Id.HasValue && bllItem.Id != dalItem.ScheduleExecutionResultMessageId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.MappingError,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                bllItem.Id = dalItem.ScheduleExecutionResultMessageId;

                // Items before a failing index have already been given ids and cached when one of
                // the checks above throws.
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllItem.Id, bllItem);
            }
            
        }

        /// <summary>
        /// Just validates bll object before save, returns the list of <see cref="IEntityModelError"/> inidicating the error.
        /// </summary>
        /// <param name="scheduleExecutionResultMessage">The bll object to validate before save </param>
        /// <returns>list of <see cref="IEntityModelError"/> objects</returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleExecutionResultMessage scheduleExecutionResultMessage)
        {
            return scheduleExecutionResultMessage.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Deletes the specified ScheduleExecutionResultMessage in persistence layer. The ScheduleExecutionResultMessage object is physically deleted,
        /// not only marked as deleted
        /// </summary>
        /// <param name="scheduleExecutionResultMessage">The ScheduleExecutionResultMessage to be deleted.</param>
        public void DeletePhysical(ScheduleExecutionResultMessage scheduleExecutionResultMessage)
        {
            // The null-conditional keeps the trace call from throwing before the explicit null
            // check below.
            Logger.Trace("Attempts to delete ScheduleExecutionResultMessage with id " + scheduleExecutionResultMessage?.Id.ToString());
            if (scheduleExecutionResultMessage == null)
                throw new ArgumentNullException(nameof(scheduleExecutionResultMessage));

            if (scheduleExecutionResultMessage.Id == null)
                throw new ArgumentException("Unable to delete ScheduleExecutionResultMessage object with primary key = null");

            // Reloads the record so a missing row is reported as EntityNotFoundInDatabase rather
            // than left to the repository delete.
            var dalItem = _repository.GetById(scheduleExecutionResultMessage.Id.Value);
            if (dalItem == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFoundInDatabase, "The DAL object ScheduleExecutionResultMessage with Id " + scheduleExecutionResultMessage.Id.ToString() + " does not exist");

            // The cache entry is removed only after the database delete returns, so a failed
            // delete leaves the cache unchanged.
            _repository.Delete(dalItem);
            _cacheService.RemoveItem<long?, ScheduleExecutionResultMessage>(CacheableItemKey, scheduleExecutionResultMessage.Id);
            // Clearing the id marks the instance as no longer persisted; a later Save would go
            // through as a new record.
            scheduleExecutionResultMessage.Id = null; //deleted item has no id :)

        }

        /// <summary>
        /// Deletes the specified ScheduleExecutionResultMessage in persistence layer. The ScheduleExecutionResultMessage object is physically deleted,
        /// not only marked as deleted
        /// </summary>
        /// <param name="scheduleExecutionResultMessageId">The id of ScheduleExecutionResultMessage to be deleted.</param>
        public void DeletePhysical(long scheduleExecutionResultMessageId)
        {
            // A throwaway instance carrying only the id is enough, because the other overload
            // needs nothing but Id.
            DeletePhysical(new ScheduleExecutionResultMessage { Id = scheduleExecutionResultMessageId });
        }

        /// <summary>
        /// Deletes the specified list of ScheduleExecutionResultMessage in persistence layer
        /// </summary>
        /// <param name="scheduleExecutionResultMessages">The ScheduleExecutionResultMessages.</param>
        public void DeleteListPhysical(IList<ScheduleExecutionResultMessage> scheduleExecutionResultMessages)
        {
            if (scheduleExecutionResultMessages == null)
                throw new ArgumentNullException(nameof(scheduleExecutionResultMessages));
            // Checked before the empty-list return; an empty list passes this and returns with no
            // repository call.
            if (scheduleExecutionResultMessages.Any(e => !e.Id.HasValue))
                throw new ArgumentException("Unable to delete ScheduleExecutionResultMessage object with primary key = null");

            if (!scheduleExecutionResultMessages.Any())
                return;
            Logger.Trace("Attempts to delete a list of " + scheduleExecutionResultMessages.Count + " scheduleExecutionResultMessages");

            // Unlike the single delete, the records are not reloaded first, so ids missing from
            // the database are not detected here.
            List<ScheduleExecutionResultMessagesRecord> dalItems = _mapper.ReverseMapList(scheduleExecutionResultMessages);
            _repository.DeleteList(dalItems);

            // Runs only after DeleteList returns, so the cache keeps every item if the database
            // delete throws.
            foreach (var item in scheduleExecutionResultMessages)
            {
                //Deleting from cache
                _cacheService.RemoveItem<long?, ScheduleExecutionResultMessage>(CacheableItemKey, item.Id);
                item.Id = null; //Deleted Item has no id
            }
        }

        /// <summary>
        /// Gets ScheduleExecutionResultMessage by its NAME.
        /// </summary>
        /// <param name="error">The scheduler error as <see cref="CartographyElementErrorEnum"/></param>.
        /// <returns>
        /// <see cref="ScheduleExecutionResultMessage" />.
        /// </returns>
        public ScheduleExecutionResultMessage GetByName(CartographyElementErrorEnum error)
        {
            // Matches the enum member name as text, for example a member named X matches
            // InternalName "X"; the comparison is case-sensitive. Returns null when no message has
            // that name.
            return GetAll()
                    .FirstOrDefault(s => s.InternalName == error.ToString());
        }

        /// <summary>
        /// Gets ScheduleExecutionResultMessage by its ScheduleExecutionResultMessage internalName.
        /// </summary>
        /// <param name="internalName">The ScheduleExecutionResultMessage internalName.</param>
        /// <returns>
        /// <see cref="ScheduleExecutionResultMessage" />.
        /// </returns>
        public ScheduleExecutionResultMessage GetByInternalName(string internalName)
        {
            // Scans the whole cached collection, case-sensitively; returns the first match, or
            // null when none matches or internalName is null and no message has a null name.
            return GetAll().FirstOrDefault(m => m.InternalName == internalName);
        }
    }
}
