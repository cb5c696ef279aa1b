/*
 * Keeps data-type definitions in one indexed cache collection, stored under a fixed key and filled
 * from the repository through the DAL-to-BLL mapper. Reads pass the cache a loader that fetches
 * every record, plus a selector that indexes the mapped items by Id. Writes validate each entity,
 * reverse-map it to a DAL record, persist it, copy the stored id back and then put the entity in
 * the cache. Deletes remove the record from the repository, then from the cache, and finally set
 * the entity's Id to null. The repository call always comes before the cache update, so an item
 * whose write throws is not added to or removed from the cache.
 */
using FrameworkExceptions = CalreVik.Framework.Exceptions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using LinqKit;
using System.Linq.Expressions;

namespace CalreVik.BLL.Core.Services.Meta
{
    /// <summary>
    /// Service having methods for retrieving, saving and deleting those objects that could be cached
    /// </summary>
    public class FieldTagsDefinitionDataTypeService
        : IFieldTagsDefinitionDataTypeService
        , IDataReadService<FieldTagsDefinitionDataType>
    { 
        private readonly CacheServiceIndexedList _cacheService;
        private readonly Mapping.DALToBLL.FieldTagsDefinitionDataTypesRecordDALToBLLMapper _mapper;        
        private readonly IFieldTagsDefinitionDataTypesRecordRepository _repository;        
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;        
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every method reads and writes the same cached collection through this key, so GetAll,
        /// GetById, the saves, the deletes and ClearCache all share one cache entry.
        /// </summary>
        private const string CacheableItemKey = "FieldTagsDefinitionDataTypesCollectionKey";

        public FieldTagsDefinitionDataTypeService(
            IFieldTagsDefinitionDataTypesRecordRepository repository,
            Mapping.DALToBLL.FieldTagsDefinitionDataTypesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory,
            CacheServiceIndexedList cacheService)
        {            
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;       
            _cacheService = cacheService;            
        }

        public IEnumerable<FieldTagsDefinitionDataType> GetAll()
        {
            // The Int64? key type matches the nullable Id that the selector returns. The cache
            // service chooses whether to call the repository loader or use the collection it
            // already holds.
            return
                _cacheService.GetEnumerable<FieldTagsDefinitionDataTypesRecord, FieldTagsDefinitionDataType, Int64?>(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// With forceReload, only an already cached collection is refreshed. An uncached collection
        /// is filled in full by the GetItem call below anyway.
        /// </summary>
        public FieldTagsDefinitionDataType GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // check if we have to force reload
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                // Example: forceReload true and id 5 with the collection cached fetches record 5
                // alone, maps it and overwrites cache entry 5. A null record from the repository
                // leaves the cache untouched.
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var mappedItem = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, mappedItem.Id, mappedItem);
                }
            }

            // The cache service handles a missing id, based on allowNonExisting.
            return
                _cacheService.GetItem<FieldTagsDefinitionDataTypesRecord, FieldTagsDefinitionDataType, Int64?>(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting);
        }

        public void ClearCache()
        {
            // Drops the whole collection, so the next read reloads every record through the
            // loader.
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <summary>
        /// Save the fieldTagsDefinitionDataType to database, pass all data and validate the relation of the fieldTagsDefinitionDataType with other objects. 
        /// </summary>
        /// <param name="fieldTagsDefinitionDataType">The object that should be saved to database</param>
        public void Save(FieldTagsDefinitionDataType fieldTagsDefinitionDataType)
        {
            Logger.Trace("Attempts to save fieldTagsDefinitionDataType with id " + fieldTagsDefinitionDataType.Id);
            // ToList runs Validate once, and the same list is both tested and passed to the
            // exception.
            var validationResult = this.ValidateBeforeSave(fieldTagsDefinitionDataType).ToList();
            if (validationResult.Any())
                throw new DataValidationException(
                    fieldTagsDefinitionDataType.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    validationResult);

            var dalFieldTagsDefinitionDataType = this._mapper.ReverseMap(fieldTagsDefinitionDataType);
            this._repository.Save(dalFieldTagsDefinitionDataType);

            // The repository save fills FieldTagsDefinitionDataTypesId. The value is copied back
            // before caching so the entry is keyed by the stored id, not by the Id the caller
            // passed in, which may be null for a new item.
            fieldTagsDefinitionDataType.Id = dalFieldTagsDefinitionDataType.FieldTagsDefinitionDataTypesId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, fieldTagsDefinitionDataType.Id, fieldTagsDefinitionDataType);
        }

        public void SaveList(IList<FieldTagsDefinitionDataType> fieldTagsDefinitionDataTypes)
        {
            // validate before save all the objects
            foreach (var fieldTagsDefinitionDataType in fieldTagsDefinitionDataTypes)
            {
                // All items are validated before any write, so one invalid item throws before the
                // repository sees the list.
                var validationResult = this.ValidateBeforeSave(fieldTagsDefinitionDataType).ToList();
                if (validationResult.Any())
                    throw new DataValidationException(
                        fieldTagsDefinitionDataType.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        validationResult);
            }

            var dalFieldTagsDefinitionDataTypes = this._mapper.ReverseMapList(fieldTagsDefinitionDataTypes);
            this._repository.SaveList(dalFieldTagsDefinitionDataTypes);

            // As in Save, each item is written to the cache once its id has been copied back.
            for (int i = 0; i < dalFieldTagsDefinitionDataTypes.Count; i++)
            {
                // The loop pairs the two lists by index, so it needs the DAL list to come back in
                // the same order and length as the BLL list. Items before index i are already
                // saved and cached when a later check throws.
                if (dalFieldTagsDefinitionDataTypes[i] == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DALSaveMethodReturnedNull, "Null object returned from DAL after Save");
                if (dalFieldTagsDefinitionDataTypes[i].FieldTagsDefinitionDataTypesId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DALSaveMethodReturnedNull, "Null id or default value id returned from DAL after Save");

                // Only items that already had an Id are compared. For example, BLL Id 7 against
                // DAL id 8 throws, while an item with a null Id just takes the new id.
                if (fieldTagsDefinitionDataTypes[i].Id.HasValue && fieldTagsDefinitionDataTypes[i].Id != dalFieldTagsDefinitionDataTypes[i].FieldTagsDefinitionDataTypesId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DALSaveMethodReturnedNull, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

                fieldTagsDefinitionDataTypes[i].Id = dalFieldTagsDefinitionDataTypes[i].FieldTagsDefinitionDataTypesId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, fieldTagsDefinitionDataTypes[i].Id, fieldTagsDefinitionDataTypes[i]);
            }
        }

        /// <summary>
        /// Pass all data and validate the relation of the fieldTagsDefinitionDataType with other objects. Use this method before saving the object, to check if the properties are valid.
        /// This method is called by SaveMethod.
        /// </summary>
        /// <param name="fieldTagsDefinitionDataType">fieldTagsDefinitionDataType</param>               
        /// <returns>The validation errors</returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(FieldTagsDefinitionDataType fieldTagsDefinitionDataType)
        {
            // An empty sequence means the entity is valid. Save and SaveList throw only when this
            // returns at least one error.
            return fieldTagsDefinitionDataType.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Delete the object passed as argument to the method
        /// </summary>
        /// <param name="fieldTagsDefinitionDataType">The object that is to be deleted</param>
        public void DeletePhysical(FieldTagsDefinitionDataType fieldTagsDefinitionDataType)
        {
            // The null-conditional lets the trace run before the null check without throwing.
            Logger.Trace("Attempts to delete fieldTagsDefinitionDataType with id " + fieldTagsDefinitionDataType?.Id);
            if (fieldTagsDefinitionDataType == null)
                throw new ArgumentNullException("fieldTagsDefinitionDataType");

            if (!fieldTagsDefinitionDataType.Id.HasValue)
                throw new ArgumentException("Unable to delete FieldTagsDefinitionDataType object with primary key = null");

            // The record is reloaded by primary key instead of reverse-mapped, so the repository
            // deletes what is stored. An id with no stored record throws the TechnicalException
            // below.
            var dalFieldTagsDefinitionDataType = _repository.GetById(fieldTagsDefinitionDataType.Id.Value);

            // throw an exception if the object is null
            if (dalFieldTagsDefinitionDataType == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DALWithPrimaryKeyAttemptedDeleteOnDoesNotExist, "The DAL object FieldTagsDefinitionDataType with Id " + fieldTagsDefinitionDataType.Id + " does not exist");

            this._repository.Delete(dalFieldTagsDefinitionDataType);

            // The cache entry is removed only after the repository delete succeeds. Clearing Id
            // makes the object look unsaved to later Save calls.
            _cacheService.RemoveItem<Int64?, FieldTagsDefinitionDataType>(CacheableItemKey, fieldTagsDefinitionDataType.Id);
            fieldTagsDefinitionDataType.Id = null;
        }

        /// <summary>
        /// Delete the object that has the primary key having as value the parameter
        /// </summary>
        /// <param name="fieldTagsDefinitionDataTypeId">The value of the primary key for the object</param>
        public void DeletePhysical(long fieldTagsDefinitionDataTypeId)
        {
            // A stub holding only the id is enough, because the other overload reads the record
            // from the repository by Id alone.
            FieldTagsDefinitionDataType fieldTagsDefinitionDataTypeToDelete = new FieldTagsDefinitionDataType();
            fieldTagsDefinitionDataTypeToDelete.Id = fieldTagsDefinitionDataTypeId;

            this.DeletePhysical(fieldTagsDefinitionDataTypeToDelete);
        }

        public void DeleteListPhysical(IList<FieldTagsDefinitionDataType> fieldTagsDefinitionDataTypes)
        {
            // The null and missing-Id checks run before the empty-list return. An empty list
            // returns without logging or any repository call.
            if (fieldTagsDefinitionDataTypes == null)
                throw new ArgumentNullException("fieldTagsDefinitionDataTypes");

            if (fieldTagsDefinitionDataTypes.Any(e => !e.Id.HasValue))
                throw new ArgumentException("Unable to delete FieldTagsDefinitionDataType object with primary key = null");

            if (!fieldTagsDefinitionDataTypes.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + fieldTagsDefinitionDataTypes.Count + " FieldTagsDefinitionDataTypes");
            // Unlike the single delete, the records are reverse-mapped from the passed objects,
            // not reloaded, so no existence check happens here.
            var dalFieldTagsDefinitionDataTypes = this._mapper.ReverseMapList(fieldTagsDefinitionDataTypes);
            this._repository.DeleteList(dalFieldTagsDefinitionDataTypes);
            foreach (var item in fieldTagsDefinitionDataTypes)
            {
                // After DeleteList, each item leaves the cache and has its Id cleared, the same as
                // in the single delete.
                _cacheService.RemoveItem<Int64?, FieldTagsDefinitionDataType>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }        
    }
}
