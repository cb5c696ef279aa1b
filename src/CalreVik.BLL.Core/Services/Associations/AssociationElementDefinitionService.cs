/*
 * Serves association element definitions to callers through an indexed cache kept in step with a
 * repository. Reads hand the cache service one fixed key, a loader that fetches every record from
 * the repository, the DAL-to-BLL mapper and an Id selector. Saves validate each object, map it
 * back to a record, persist it, copy the stored id onto the object and write it into the cache
 * under that id. Deletes act on the repository first, then evict the cached entry and set the
 * object's Id to null. ClearCache drops the whole collection, so the next read goes back through
 * the loader.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Associations
{
    /// <summary>
    /// AssociationElementDefinition service class; contains all the methods that are exposed to the Application layer.
    /// </summary>
    internal class AssociationElementDefinitionService : IAssociationElementDefinitionService
    {
        #region Private members

        /// <summary>
        /// Holds the collection shared by every method here, always addressed through
        /// CacheableItemKey and indexed by entity Id.
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly AssociationElementDefinitionsRecordDALToBLLMapper _mapper;
        private readonly IAssociationElementDefinitionsRecordRepository _repository;

        #endregion

        #region Constructor

        public AssociationElementDefinitionService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IAssociationElementDefinitionsRecordRepository repository,
            AssociationElementDefinitionsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #endregion

        #region Public members

        /// <summary>
        /// The single key for the cached collection; reads, writes, evictions and ClearCache must
        /// all use it to see the same data.
        /// </summary>
        private const string CacheableItemKey = "AssociationElementDefinitionsCollectionKey";

        /// <summary>
        /// Returns the cached collection; the loader, mapper and Id selector are what the cache
        /// service uses to build it from repository records when it has to.
        /// </summary>
        public IEnumerable<AssociationElementDefinition> GetAll()
        {
            return _cacheService.GetEnumerable(
                              CacheableItemKey,
                              () => _repository.GetAll(),
                              _mapper,
                              e => e.Id
                          );
        }

        /// <summary>
        /// With forceReload, one record is re-read and overwrites its cached entry, but only when
        /// the collection is already cached; otherwise the call goes straight to GetItem. A record
        /// missing from the repository leaves the cached entry untouched.
        /// </summary>
        public AssociationElementDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var record = _repository.GetById(id);
                if (record is not null)
                {
                    var recordObject = _mapper.Map(record);

                    // Keyed by the mapped object's Id, matching the e => e.Id selector used when
                    // the collection is built.
                    _cacheService.AddOrUpdateItem(CacheableItemKey, recordObject.Id, recordObject);
                }
            }

            // The same loader, mapper and selector as GetAll are passed so a lookup on an uncached
            // collection builds the same index; allowNonExisting is forwarded unchanged.
            return _cacheService.GetItem(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting);
        }

        /// <summary>
        /// Filters the cached collection in memory. With metadataTypeIds [1, 2] and
        /// linkTerminationIds [7], an element with MetadataTypeId 2 and termination 7 is kept,
        /// while one with 2 and 8 is dropped.
        /// </summary>
        public List<AssociationElementDefinition> GetByMetadataTypesAndLinkTerminations(List<long> metadataTypeIds, List<long> linkTerminationIds)
        {
            // An element with a null MetadataTypeId or AssociationLinkTerminationId is skipped. An
            // empty id list on either side returns an empty result.
            return this.GetAll().Where(aed => aed.MetadataTypeId.HasValue && metadataTypeIds.Contains(aed.MetadataTypeId.Value) 
                                           && aed.AssociationLinkTerminationId.HasValue && linkTerminationIds.Contains(aed.AssociationLinkTerminationId.Value)).ToList();
        }

        /// <summary>
        /// After this, GetAll and GetById rebuild the collection through the repository loader.
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Nothing reaches the repository or cache unless validation returns no errors; the first
        /// failure throws DataValidationException carrying every error found for this object.
        /// </summary>
        public void Save(AssociationElementDefinition associationElementDefinition)
        {
            Logger.Trace("Attempts to save AssociationElementDefinition with id " + associationElementDefinition.Id);

            // Materialised once so the error sequence is not enumerated twice, by Any and by the
            // exception.
            var validationErrors = ValidateBeforeSave(associationElementDefinition).ToList();

            if (validationErrors.Any())
            {
                throw new DataValidationException(
                    associationElementDefinition.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    validationErrors);
            }

            var record = _mapper.ReverseMap(associationElementDefinition);

            _repository.Save(record);

            // The repository sets the id on the record; copying it back gives a new object its key
            // before the cache write below.
            associationElementDefinition.Id = record.AssociationElementDefinitionId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, associationElementDefinition.Id, associationElementDefinition);
        }

        /// <summary>
        /// Every item is validated before anything is persisted, so one invalid item throws and
        /// none of the list is saved.
        /// </summary>
        public void SaveList(IList<AssociationElementDefinition> associationElementDefinitions)
        {
            foreach (var item in associationElementDefinitions)
            {
                var validationErrors = ValidateBeforeSave(item).ToList();

                if (validationErrors.Any())
                {
                    throw new DataValidationException(
                        item.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        validationErrors);
                }
            }

            var records = _mapper.ReverseMapList(associationElementDefinitions);

            _repository.SaveList(records);

            // Input objects and saved records are paired by index, so the mapped list must keep
            // the input's order and count.
            for (int i = 0; i < records.Count; i++)
            {
                var bllObject = associationElementDefinitions[i];
                var dalObject = records[i];

                if (dalObject == null)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.ERROR_IN_BLL,
                        "Null object returned from DAL after Save");
                }

                // A default id of 0 means the repository assigned no key, so the record cannot be
                // tracked in the cache.
                if (dalObject.AssociationElementDefinitionId == default(long))
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.ERROR_IN_BLL,
                        "Null id or default value id returned from DAL after Save");
                }

                // An item that already had an id must come back with the same one; a new item with
                // a null Id takes whatever id was assigned. For example, Id 5 returned as 5
                // passes, but as 6 it throws, after earlier items were already written to the
                // cache.
                if (bllObject.Id.HasValue && bllObject.Id.Value != dalObject.AssociationElementDefinitionId)
                {
                    throw new TechnicalException(
                        TechnicalExceptionCodesEnum.ERROR_IN_BLL,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                bllObject.Id = dalObject.AssociationElementDefinitionId;

                _cacheService.AddOrUpdateItem(
                    CacheableItemKey,
                    bllObject.Id,
                    bllObject);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(AssociationElementDefinition associationElementDefinition)
        {
            return associationElementDefinition.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(AssociationElementDefinition associationElementDefinition)
        {
            // The null-conditional lets the trace run before the null check below.
            Logger.Trace("Attempts to delete AssociationElementDefinition with id " + associationElementDefinition?.Id);

            if (associationElementDefinition == null)
            {
                throw new ArgumentNullException("associationElementDefinition");
            }

            if (!associationElementDefinition.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete AssociationElementDefinition object with primary key = null");
            }

            // Fetching the stored record rather than mapping the passed object makes a missing row
            // fail with MissingElementException instead of a silent delete.
            var associationElementDefinitionDal = _repository.GetById(associationElementDefinition.Id.Value);

            if (associationElementDefinitionDal == null)
            {
                throw new MissingElementException(
                    associationElementDefinition.Id,
                    typeof(AssociationElementDefinition),
                    "The DAL object AssociationElementDefinition with Id " + associationElementDefinition.Id + " does not exist");
            }

            _repository.Delete(associationElementDefinitionDal);

            // Evicted only after the repository delete returns, so a failed delete leaves the
            // cache and the object's Id as they were.
            _cacheService.RemoveItem<long?, AssociationElementDefinition>(CacheableItemKey, associationElementDefinition.Id);

            // A null Id marks the object as no longer stored; saving it again goes through Save as
            // a new item.
            associationElementDefinition.Id = null;
        }

        public void DeleteListPhysical(IList<AssociationElementDefinition> associationElementDefinitions)
        {
            if (associationElementDefinitions == null)
            {
                throw new ArgumentNullException("associationElementDefinitions");
            }

            // An empty list passes this check and returns at the next step without logging or
            // repository calls.
            if (associationElementDefinitions.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete AssociationElementDefinition object with primary key = null");
            }

            if (!associationElementDefinitions.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + associationElementDefinitions.Count + " associationElementDefinitions");

            // Unlike DeletePhysical, the passed objects are mapped directly and not looked up
            // first, so no MissingElementException is raised here.
            var associationElementDefinitionDals = _mapper.ReverseMapList(associationElementDefinitions);

            _repository.DeleteList(associationElementDefinitionDals);

            // Each object is evicted and has its Id set to null only after the whole list was
            // deleted in the repository.
            foreach (var associationElementDefinition in associationElementDefinitions)
            {
                _cacheService.RemoveItem<long?, AssociationElementDefinition>(CacheableItemKey, associationElementDefinition.Id);
                associationElementDefinition.Id = null;
            }
        }
        #endregion
    }
}
