/*
 * Provides cached read, save and delete operations for association definitions, backed by a
 * repository and a mapper between data records and business entities. Reads go through an indexed
 * cache stored under one collection key and indexed by item Id, and the whole collection is loaded
 * from the repository when it is needed. Saves validate entities that are not flagged for
 * deletion, reverse-map and persist them, copy the stored id back, then stamp and save the child
 * element definitions and refresh the cache entry. Physical deletes remove records from the
 * repository and the cache and set the entity's Id to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.DAL.Repository.Abstractions;

using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;


namespace CalreVik.BLL.Core.Services.Associations
{
    public class AssociationDefinitionService : IAssociationDefinitionService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly AssociationDefinitionsRecordDALToBLLMapper _mapper;
        private readonly IAssociationElementDefinitionService _associationElementDefinitionService;
        private readonly IAssociationDefinitionsRecordRepository _repository;
        /// <summary>
        /// The one cache collection key that every read, save, delete and ClearCache here uses, so
        /// they all act on the same cached collection.
        /// </summary>
        private const String CacheableItemKey = "AssociationDefinitionsCollectionKey";

        public AssociationDefinitionService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IAssociationDefinitionsRecordRepository repository, AssociationDefinitionsRecordDALToBLLMapper mapper, IAssociationElementDefinitionService associationElementDefinitionService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _associationElementDefinitionService = associationElementDefinitionService;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<AssociationDefinition> GetAll()
        {
            // The cache is filled from repository GetAll, mapped by the mapper and indexed by each
            // entity's Id.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public AssociationDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // forceReload refreshes only this one record, and only when the collection is already
            // cached. If it is not cached, the GetItem call below loads the whole collection from
            // the repository anyway. If the repository returns null, the cached entry is left
            // unchanged.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var dataRecord = _repository.GetById(id);
                if (dataRecord != null)
                {
                    var modelRecord = _mapper.Map(dataRecord);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, modelRecord.Id, modelRecord);
                }
            }
            // allowNonExisting is passed through, so what happens for an unknown id is decided by
            // the cache service.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public List<AssociationDefinition> GetByIds(List<Int64> associationDefinitionIds)
        {
           // Filters the full cached collection in memory rather than querying the repository, so
           // ids with no cached definition are simply absent from the result, and an empty id list
           // gives an empty list.
           return GetAll().Where(mt => associationDefinitionIds.Contains(mt.Id.Value)).ToList();
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(AssociationDefinition associationDefinition)
        {
            // An entity flagged for deletion skips validation, and this save then acts as a
            // logical delete.
            if (!associationDefinition.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save AssociationDefinition with id " + associationDefinition.Id);
                List<IEntityModelError> anomalies = ValidateBeforeSave(associationDefinition).ToList();
                if (anomalies.Any())
                {
                    // Validation failures are thrown before anything is mapped or persisted.
                    throw new DataValidationException(associationDefinition.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
                }
            }
            else
                Logger.Trace("Attempts to logical delete AssociationDefinition with id " + associationDefinition.Id);

            var dalObject = _mapper.ReverseMap(associationDefinition);
            _repository.Save(dalObject);
            // After a logical delete the flag is reset and the method returns early, so element
            // definitions and the cache are not touched.
            if (associationDefinition.DeleteAtNextSave)
            {
                associationDefinition.DeleteAtNextSave = false;
                return;
            }

            // The repository save sets the id on the data object, and copying it back gives a new
            // entity its id before the children are stamped with it.
            associationDefinition.Id = dalObject.AssociationDefinitionId;
            foreach (var elementDefinition in associationDefinition.ElementDefinitions)
            {
                elementDefinition.AssociationDefinitionId = associationDefinition.Id;
            }
            _associationElementDefinitionService.SaveList(associationDefinition.ElementDefinitions);
            // The cache is updated only after the element definitions are saved, so if that save
            // throws, the cache keeps its previous entry.
            _cacheService.AddOrUpdateItem(CacheableItemKey, associationDefinition.Id, associationDefinition);
        }

        public void SaveList(IList<AssociationDefinition> associationDefinitions)
        {
            // Every non-deleted item is validated before any item is persisted, so one invalid
            // item stops the whole list.
            foreach (var associationDefinition in associationDefinitions.Where(u => !u.DeleteAtNextSave))
            {
                List<IEntityModelError> anomalies = ValidateBeforeSave(associationDefinition).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(associationDefinition.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
                }
            }

            var dalObjectList = _mapper.ReverseMapList(associationDefinitions);
            _repository.SaveList(dalObjectList);
            // Data and business items are paired by index, which relies on ReverseMapList and
            // SaveList keeping count and order. For example, a new entity with Id null paired with
            // DAL id 42 receives 42, while an entity with Id 7 paired with DAL id 8 throws an id
            // mismatch.
            for (int index = 0; index < dalObjectList.Count; index++)
            {
                AssociationDefinition associationDefinition = associationDefinitions[index];
                var dalObject = dalObjectList[index];
                if (dalObject == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataProvisioningError, "Null object returned from DAL after Save");
                }
                // Zero is treated as the default, unassigned id.
                if ( dalObject.AssociationDefinitionId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataProvisioningError,
                                                 "Null id or default value id returned from DAL after Save");
                }
                if ( associationDefinition.Id != null && associationDefinition.Id != dalObject.AssociationDefinitionId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataProvisioningError, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                // Items flagged for deletion still go through the null and id checks above before
                // their flag is reset and they are skipped.
                if (associationDefinition.DeleteAtNextSave)
                {
                    associationDefinition.DeleteAtNextSave = false;
                    continue;
                }

                associationDefinition.Id = dalObject.AssociationDefinitionId;
                // As in Save, the element definitions are stamped with the parent id before they
                // are saved.
                foreach (var elementDefinition in associationDefinition.ElementDefinitions)
                {
                    elementDefinition.AssociationDefinitionId = associationDefinition.Id;
                }
                _associationElementDefinitionService.SaveList(associationDefinition.ElementDefinitions);
                _cacheService.AddOrUpdateItem(CacheableItemKey, associationDefinition.Id, associationDefinition);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(AssociationDefinition associationDefinition)
        {
            return associationDefinition.Validate(_modelAnomalyFactory);

        }

        public void DeletePhysical(AssociationDefinition associationDefinition)
        {
            // The null-conditional access lets the trace run before the null check below.
            Logger.Trace("Attempts to delete AssociationDefinition with id " + associationDefinition?.Id);
            if (associationDefinition == null)
            {
                throw new ArgumentNullException(nameof(associationDefinition));
            }
            if (associationDefinition.Id == null)
            {
                throw new ArgumentException("Unable to delete AssociationDefinition object with primary key = null");
            }

            // The record is reloaded from the repository instead of being reverse-mapped from the
            // entity, so the delete uses the stored record, and a missing record raises
            // MissingElementException.
            var existingObject = _repository.GetById(associationDefinition.Id.Value);
            if (existingObject == null)
            {
                throw new MissingElementException((associationDefinition.Id), typeof(Entities.Associations.AssociationDefinition), "The DAL object AssociationDefinition with Id " + associationDefinition.Id + " does not exist");
            }
            _repository.Delete(existingObject);
            _cacheService.RemoveItem<long?, AssociationDefinition>(CacheableItemKey, associationDefinition.Id);
            // Setting Id to null after removal marks the entity as no longer persisted, and
            // another DeletePhysical call on it then fails the null-Id check.
            associationDefinition.Id = null;
        }

        public void DeleteListPhysical(IList<AssociationDefinition> associationDefinitions)
        {
            if (associationDefinitions == null)
            {
                throw new ArgumentNullException(nameof(associationDefinitions));
            }
            // The null-Id check runs before the empty check, and an empty list returns without
            // touching the repository or the cache.
            if (associationDefinitions.Any( e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete AssociationDefinition object with primary key = null");
            }
            if (!associationDefinitions.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + associationDefinitions.Count + " associationDefinitions");
            // Unlike DeletePhysical, there is no existence check, and the records are
            // reverse-mapped from the entities as given.
            var dalObjectList = _mapper.ReverseMapList(associationDefinitions);
            _repository.DeleteList(dalObjectList);
            foreach (var associationDefinition in associationDefinitions)
            {
                // Each entity is removed from the cache by its Id before that Id is set to null.
                _cacheService.RemoveItem<long?, AssociationDefinition>(CacheableItemKey, associationDefinition.Id);
                associationDefinition.Id = null;
            }

        }
    }
}
