using CalreVik.BLL.Core.Comparers;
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
    /// The service handling <see cref="MetadataOperation"/> entities
    /// </summary>
    public class MetadataOperationService : IMetadataOperationService
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The cache service used to cache MetadataOperations item
        /// </summary>
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// The model anomaly factory
        /// </summary>
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        /// <summary>
        /// The mapper to map MetadataOperations DAL to BLL
        /// </summary>
        private readonly MetadataOperationsRecordDALToBLLMapper _mapper;

        /// <summary>
        /// The repository used for DAL access
        /// </summary>
        private readonly IMetadataOperationsRecordRepository _repository;

        /// <summary>
        /// The key of the cacheable item containing all the <see cref="MetadataOperation"/> entities
        /// </summary>
        private const string CacheableItemKey = "WorkflowMetadataOperationsCollectionKey";

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataOperationService" /> class.
        /// </summary>
        /// <param name="cacheService">The cache service.</param>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="mapper">The mapper.</param>
        public MetadataOperationService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataOperationsRecordRepository repository,
            MetadataOperationsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <inheritdoc />
        public IEnumerable<MetadataOperation> GetAll()
        {
            // The first call loads every record through the repository and maps it; later calls
            // are served from the cache, keyed by id.
            return _cacheService.GetEnumerable(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id);
        }

        /// <inheritdoc />
        public MetadataOperation GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload only refreshes one entry when the collection is already cached;
            // otherwise the GetItem call below loads the whole collection from the repository
            // anyway, so reloading a single record would be wasted work.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                // load the item from the DAL
                var recordFromRepo = _repository.GetById(id);

                // A record missing from the database is not removed from the cache here; GetItem
                // below still answers from whatever the cache holds, and allowNonExisting decides
                // what happens when nothing is found.
                if (recordFromRepo != null)
                {
                    // convert the item from DAL entity type to BLL entity type
                    var bllObject = _mapper.Map(recordFromRepo);
                    // add or update the item in cache
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
                }
            }

            return _cacheService.GetItem(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id, id, allowNonExisting);
        }

        /// <inheritdoc />
        public void ClearCache()
        {
            // After this, the next read reloads the whole collection from the database.
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <inheritdoc />
        public void Save(MetadataOperation metadataOperation)
        {
            Logger.Trace("Attempts to save MetadataOperation with id " + metadataOperation.Id);

            // validate the model
            var modelAnomalies = ValidateBeforeSave(metadataOperation).ToList();

            // validation failed
            if (modelAnomalies.Any())
            {
                throw new DataValidationException(metadataOperation.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
            }

            // convert the item from BLL entity type to DAL entity type
            var recordToRepo = _mapper.ReverseMap(metadataOperation);

            // Save (add or update) in database using the repository
            _repository.Save(recordToRepo);

            // set the primary key on the BLL object (if we just added it DAL-side)
            metadataOperation.Id = recordToRepo.MetadataOperationId;

            // add or update in cache
            _cacheService.AddOrUpdateItem(CacheableItemKey, metadataOperation.Id, metadataOperation);
        }

        /// <inheritdoc />
        public void SaveList(IList<MetadataOperation> metadataOperations)
        {
            // validate all the elements in the list
            foreach (var metadataOperation in metadataOperations)
            {
                // Every item is validated before anything is written, so one invalid item stops
                // the whole list and the database and cache stay untouched.
                var modelAnomalies = ValidateBeforeSave(metadataOperation).ToList();

                // validation failed
                if (modelAnomalies.Any())
                {
                    throw new DataValidationException(metadataOperation.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
                }
            }

            // convert the item from BLL entity type to DAL entity type
            var recordToRepo = _mapper.ReverseMapList(metadataOperations);

            // Save (add or update) in database using the repository
            _repository.SaveList(recordToRepo);

            // Relies on the repository keeping the list order and length, so index i in the DAL
            // list matches index i in the BLL list; the ids assigned by the database are copied
            // back by position.
            for (var i = 0; i < recordToRepo.Count; i++)
            {
                // get the corresponding BLL object and DAL object
                var metadataOperation = metadataOperations[i];
                var recordSaved = recordToRepo[i];

                // check for null object
                if (recordSaved is null)
                {
                    // Items before this index have already been updated and cached, so a failure
                    // part way through leaves the earlier items with their new ids.
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveToRepoReturns0, "Null object returned from DAL after Save");
                }

                // check for identity problemis on saved object
                if (recordSaved.MetadataOperationId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveToRepoReturns0, "Null id or default value id returned from DAL after Save");
                }

                // An item that already had an id must come back with the same id; a different
                // value means the positional pairing is broken, and copying ids across would
                // attach them to the wrong items.
                if (metadataOperation.Id.HasValue && metadataOperation.Id != recordSaved.MetadataOperationId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveToRepoReturns0, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                // set the primary key on the BLL object (if we just added it DAL-side)
                metadataOperation.Id = recordSaved.MetadataOperationId;

                // add or update in cache
                _cacheService.AddOrUpdateItem(CacheableItemKey, metadataOperation.Id, metadataOperation);
            }
        }

        /// <inheritdoc />
        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataOperation metadataOperation)
        {
            // validate the object
            return metadataOperation.Validate(_modelAnomalyFactory);
        }

        /// <inheritdoc />
        public void DeletePhysical(MetadataOperation metadataOperation)
        {
            // The null-conditional is needed because logging happens before the null check;
            // without it a null argument would raise a NullReferenceException instead of the
            // ArgumentNullException below.
            Logger.Trace("Attempts to delete MetadataOperation with id " + metadataOperation?.Id);

            if (metadataOperation is null)
            {
                throw new ArgumentNullException(nameof(metadataOperation));
            }

            if (!metadataOperation.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete MetadataOperation object with primary key = null");
            }

            // search the item to delete in database
            var recordFromRepo = _repository.GetById((long)metadataOperation.Id);

            // deletion is impossible: the item does not exist in the DAL
            if (recordFromRepo is null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.TargetObjectNotFound, "The DAL object MetadataOperation with Id " + metadataOperation.Id + " does not exist");
            }

            // delete in database
            _repository.Delete(recordFromRepo);

            // Remove from cache
            _cacheService.RemoveItem<long?, MetadataOperation>(CacheableItemKey, metadataOperation.Id);

            // Set the Id of the BLL object to null
            metadataOperation.Id = null;
        }

        /// <inheritdoc />
        public void DeletePhysical(long metadataOperationId)
        {
            // Only the id is set on this placeholder, which is enough for DeletePhysical, since it
            // reloads the full record from the repository.
            var entityToDelete = new MetadataOperation
            {
                Id = metadataOperationId,
            };
            DeletePhysical(entityToDelete);
        }

        /// <inheritdoc />
        public void DeleteListPhysical(IList<MetadataOperation> metadataOperations)
        {
            if (metadataOperations is null)
            {
                throw new ArgumentNullException(nameof(metadataOperations));
            }

            // check for null ids
            if (metadataOperations.Any(e => e.Id is null))
            {
                throw new ArgumentException("Unable to delete MetadataOperation object with primary key = null");
            }

            if (!metadataOperations.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + metadataOperations.Count + " metadataOperations");

            // convert the items from BLL entity type to DAL entity type
            var daoList = _mapper.ReverseMapList(metadataOperations);

            // delete in database
            _repository.DeleteList(daoList);

            // for each item: remove from cache and set the BLL object Id to null
            foreach (var metadataOperation in metadataOperations)
            {
                // Remove from cache
                _cacheService.RemoveItem<long?, MetadataOperation>(CacheableItemKey, metadataOperation.Id);

                // Set the Id of the BLL object to null
                metadataOperation.Id = null;
            }
        }

        /// <inheritdoc />
        public bool Exists(string label, long? currentId)
        {
            // Matches either the internal name or the label, ignoring case, and skips the item
            // whose id is currentId, so an item being edited does not clash with itself. With
            // currentId null, every stored item counts, because stored items have ids.
            return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase)
                              || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) 
                              && r.Id != currentId);
        }

        /// <inheritdoc />
        public MetadataOperation GetByName(string elementName)
        {
            // Returns null when nothing matches; if several match, the first in cache order wins.
            return GetAll().FirstOrDefault(d => d.Is(elementName));
        }

        /// <inheritdoc />
        public IEnumerable<MetadataOperation> GetAllOrdered()
        {
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<MetadataOperation>());
        }
    }
}
