/*
 * Serves setting definitions from one cached collection stored under a single cache key and
 * indexed by entity id. The collection is filled from the repository, and a mapper turns DAL
 * records into business entities. Reads go through GetAll or GetById, and every lookup, filter and
 * grouping here is a LINQ query over GetAll. Writes validate the entities, save or delete them
 * through the repository, copy the stored ids back onto the business objects, and only then update
 * or remove their cache entries.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.Repository.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.DAL.Model;

using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Core.Services.Settings
{
    ///<summary>
    ///     Repository Service which contains the SettingService
    ///     Repository service is used to Cache the Record
    ///     Then "Service mapper", for mapping the abstract service layer to the implementation of the DAL
    ///</summary>
    public class SettingDefinitionService : ISettingDefinitionService
    {
        // Logging definition
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by every method, with all entries held under CacheableItemKey and indexed by the
        /// entity's Id.
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Passed to each entity's Validate so it can build the error objects returned by
        /// ValidateBeforeSave.
        /// </summary>
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        /// <summary>
        /// Maps DAL records to business entities for the cache, and maps them back through
        /// ReverseMap and ReverseMapList for saves and deletes.
        /// </summary>
        private readonly SettingDefinitionsRecordDALToBLLMapper _mapper;

        // Data repository
        private readonly ISettingDefinitionsRecordRepository _repository;

        // Record to handle in the cache
        private const string CacheableItemKey = "SettingDefinitionsCollectionKey";

        // Constructor
        public SettingDefinitionService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
                                        ISettingDefinitionsRecordRepository repository,
                                        SettingDefinitionsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        ///<summary>
        ///     Gets the list of Entity SettingDefinitionsRecord
        ///</summary>
        ///<returns>List of SettingDefinition</returns>
        public IEnumerable<ISettingDefinition> GetAll()
        {
            // Hands the cache the repository's GetAll as the loader, the mapper, and the entity Id
            // as the index key.
            return _cacheService.GetEnumerable<SettingDefinitionsRecord, ISettingDefinition, long?>(
                CacheableItemKey, _repository.GetAll, _mapper, e => e.Id);
        }
        ///<summary>
        ///     Get a SettingDefinition entity from its Id, use cache
        ///</summary>
        ///<returns>SettingDefinition Object,null if the entity with the given id does not exist</returns>
        public ISettingDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The single record is re-read only when the collection is already cached; otherwise
            // GetItem below receives the full loader. If the repository returns null, the cached
            // entry is left as it was.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey)) {
                var dalRecord = _repository.GetById(id);
                if (dalRecord != null) {
                    var bllEntity = _mapper.Map(dalRecord);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllEntity.Id, bllEntity);
                }
            }
            // allowNonExisting is passed straight to the cache, which decides whether a missing id
            // is an error.
            return _cacheService.GetItem(
                CacheableItemKey, _repository.GetAll, _mapper,e => e.Id, id, allowNonExisting);
        }


        public void ClearCache()
        {
            // Drops the whole collection, so the next read goes back to the loader.
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(ISettingDefinition settingDefinition)
        {
            Logger.Trace("Attempts to save SettingDefinition with id " + settingDefinition.Id);
            // Materialized once so that the Any check and the exception both see the same error
            // list.
            List<IEntityModelError> validationErrors = ValidateBeforeSave(settingDefinition).ToList();
            
            if (validationErrors.Any())
            {
                throw new DataValidationException(
                    settingDefinition.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    validationErrors);
            }

            // The repository sets SettingDefinitionId on the DAL entity. Copying it back gives a
            // new entity its generated id before it is cached under that id.
            var dalEntity = _mapper.ReverseMap(settingDefinition);
            _repository.Save(dalEntity);
            settingDefinition.Id = dalEntity.SettingDefinitionId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, settingDefinition.Id, settingDefinition);
        }


        ///<param name="settingDefinitions">The list of SettingDefinition entities, the Id property is updated accordingly</param>
        public void SaveList(IList<ISettingDefinition> settingDefinitions)
        {            
            // Every item is validated before anything is written, so one invalid item aborts the
            // whole list and leaves the repository and cache untouched.
            foreach (ISettingDefinition item in settingDefinitions)
            {
                List<IEntityModelError> validationErrors = ValidateBeforeSave(item).ToList();
            
                if (validationErrors.Any())
                {
                    throw new DataValidationException(
                        item.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        validationErrors);
                }
            }
            
            // The DAL list is saved in one repository call and then paired back to the business
            // list by index.
            var dalList = _mapper.ReverseMapList(settingDefinitions);
            _repository.SaveList(dalList);

            // Relies on ReverseMapList keeping the order of the input list; element i of each list
            // is treated as the same entity.
            for (int i = 0; i < dalList.Count; i++)
            {
                ISettingDefinition bllEntity = settingDefinitions[i];
                SettingDefinitionsRecord dalEntity = dalList[i];

                // Example: a new item with a null Id that comes back with 42 gets Id 42, and an
                // item with Id 7 must come back as 7. A null record, a zero id or a different id
                // throws. Items before the failing index have already been updated and cached.
                if (dalEntity == null) { throw new TechnicalException(TechnicalExceptionCodesEnum.SaveListCopyDALToBLLIdsFailed, "Null object returned from DAL after Save"); }
                if (dalEntity.SettingDefinitionId == default(long)) { throw new TechnicalException(TechnicalExceptionCodesEnum.SaveListCopyDALToBLLIdsFailed, "Null id or default value id returned from DAL after Save"); }
                
                if (bllEntity.Id != null && bllEntity.Id != dalEntity.SettingDefinitionId) { throw new TechnicalException(TechnicalExceptionCodesEnum.SaveListCopyDALToBLLIdsFailed, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items"); }

                bllEntity.Id = dalEntity.SettingDefinitionId;
                
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllEntity.Id, bllEntity);                
            }
            
        }

        /// <summary>
        /// Validate the SettingDefinition object prior save it.
        /// </summary>
        /// <param name="settingDefinition"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(ISettingDefinition settingDefinition)
        {
            return settingDefinition.Validate(_modelAnomalyFactory);
        }

        ///<summary>
        ///     Delete a SettingDefinition entity
        ///</summary>
        public void DeletePhysical(ISettingDefinition settingDefinition)
        {
            // Uses ?. because the null check comes after the trace.
            Logger.Trace("Attempts to delete SettingDefinition with id " + settingDefinition?.Id);
            if (settingDefinition == null) { throw new ArgumentNullException(nameof(settingDefinition)); }
            if (settingDefinition.Id == null) { throw new ArgumentException("Unable to delete SettingDefinition object with primary key = null"); }

            // The record to delete is re-read from the repository by id instead of being mapped
            // from the business object.
            var dalRecord = _repository.GetById(settingDefinition.Id.Value);

            // A missing record throws before the repository delete or the cache removal happens.
            if (dalRecord == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToDeleteObject, $"The DAL object SettingDefinition with Id {settingDefinition.Id} does not exist");
            }

            _repository.Delete(dalRecord);
            // After the delete, the cache entry is removed and Id is set to null, so the object no
            // longer carries a stored key.
            _cacheService.RemoveItem<long?, ISettingDefinition>(CacheableItemKey, settingDefinition.Id);
            settingDefinition.Id = null;
        }

        ///<summary>
        ///     Delete a list of SettingDefinition entities
        ///</summary>
        public void DeleteListPhysical(IList<ISettingDefinition> settingDefinitions)
        {
            if (settingDefinitions == null)
            {
                throw new ArgumentNullException(nameof(settingDefinitions));
            }
            // A null list throws. Any null Id throws before the empty check. An empty list returns
            // without logging or calling the repository.
            if (settingDefinitions.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete SettingDefinition object with primary key = null");
            }

            if (settingDefinitions.Any() == false) { return; }

            Logger.Trace("Attempts to delete a list of " + settingDefinitions.Count + " settingDefinitions");

            // Unlike DeletePhysical, the records are reverse-mapped from the business objects
            // rather than re-read.
            var dalList = _mapper.ReverseMapList(settingDefinitions);
            _repository.DeleteList(dalList);

            // Runs only after the repository delete, clearing each cache entry by id and resetting
            // each entity's Id to null.
            foreach (ISettingDefinition settingDefinition in settingDefinitions)
            {
                _cacheService.RemoveItem<long?, SettingDefinition>(CacheableItemKey, settingDefinition.Id);
                settingDefinition.Id = null;
            }
        }

        public ISettingDefinition GetByKey(string parameterKey,
                                           ISettingUsage settingUsage)
        {
            // Scans the cached collection for the first definition in the given usage whose key
            // matches, ignoring case with ordinal comparison. Returns null when none matches.
            return this.GetAll().FirstOrDefault(
                s => s.SettingUsageId == settingUsage.Id &&
                     string.Equals(s.SettingKey, parameterKey, StringComparison.OrdinalIgnoreCase));
        }

        public ISettingDefinition GetByKey(string parameterKey,
                                           SettingCategory category)
        {
            // Same scan as the usage overload, but matched on category id.
            return this.GetAll().FirstOrDefault(
                s => s.SettingCategoryId == category.Id &&
                     string.Equals(s.SettingKey, parameterKey, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<ISettingDefinition> GetAllOrdered()
        {
            // The whole cached collection is sorted with the key selector supplied by
            // DefaultOrderer.
            return GetAll().OrderBy(DefaultOrderer.DisplayOrderOrderer<ISettingDefinition>());
        }

        public IEnumerable<ISettingDefinition> GetByCategory(SettingCategory category,
           ISettingUsage settingUsage)
        {
            // A definition is returned only when both its category id and its usage id match.
            return GetAll().Where(s => s.SettingCategoryId == category.Id && s.SettingUsageId == settingUsage.Id);
        }

        public IEnumerable<IGrouping<SettingCategory, ISettingDefinition>> GetSettingForScheduler()
        {
            // Keeps definitions whose usage InternalName equals "ConnectivitySettings" exactly,
            // then groups them by the SettingCategory object itself, so grouping follows that
            // type's equality.
            IEnumerable<ISettingDefinition> settingDefinitions = GetAll().Where(d => d.SettingUsage.InternalName == "ConnectivitySettings");

            return settingDefinitions.GroupBy(f => f.SettingCategory);
        }

        public ISettingDefinition GetByCategoryAndSettingKey(long settingCategoryId, string settingKey)
        {
            // Unlike GetByKey, this key comparison is case-sensitive.
            return GetAll().FirstOrDefault(d => d.SettingKey.Equals(settingKey) && d.SettingCategoryId == settingCategoryId);
        }

        public IEnumerable<ISettingDefinition> GetSettingForAddSchedule(SettingCategory category, ISettingUsage settingUsage)
        {
            // Same category and usage filter as GetByCategory, but it also drops definitions
            // marked OnlyForTechnicalAdmin and sorts the rest by DisplayOrder.
            return GetAll().Where(s => s.SettingCategoryId == category.Id && s.SettingUsageId == settingUsage.Id && !s.OnlyForTechnicalAdmin).OrderBy(s => s.DisplayOrder);
        }
    }
}
