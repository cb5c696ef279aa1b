/*
 * Provides cached access to metadata visibility options and stores them through a repository.
 * Reads go through an indexed-list cache under one constant key: the cache service receives the
 * repository's GetAll delegate, the mapper and an Id selector, and returns mapped business objects
 * indexed by Id. Saves validate first, write through the repository, copy the id found on the
 * saved record back onto the business object, then add or update that object in the cache. Deletes
 * remove rows through the repository, then remove the cache entries and set each object's Id to
 * null. Lookups by name or label, and ordering, all work over the collection returned by GetAll.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.DAL.Model;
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

namespace CalreVik.BLL.Core.Services.Workflows
{
    public class MetadataVisibilityOptionService : IMetadataVisibilityOptionService
    {

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory; 
        private readonly MetadataVisibilityOptionsRecordDALToBLLMapper _mapper;
        private readonly IMetadataVisibilityOptionsRecordRepository _repository;

        /// <summary>
        /// Every method uses this one key, so ClearCache drops the whole collection at once, not
        /// single entries.
        /// </summary>
        private const string CacheableItemKey = "WorkflowMetadataVisibilityOptionsCollectionKey";
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataVisibilityOptionService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataVisibilityOptionsRecordRepository repository, MetadataVisibilityOptionsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<MetadataVisibilityOption> GetAll()
        {
            // The repository delegate, the mapper and the Id selector are handed to the cache
            // service, which uses them to build the collection it returns.
            return _cacheService.GetEnumerable<MetadataVisibilityOptionsRecord, MetadataVisibilityOption, long?>(CacheableItemKey,
                    () => _repository.GetAll(),
                    _mapper,
                    (e) => e.Id);
        }

        public MetadataVisibilityOption GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The single-item refresh runs only when the collection is already cached. If the
            // repository returns null for the id, the cached entry is left as it is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                MetadataVisibilityOptionsRecord element = _repository.GetById(id);
                if (element != null)
                {
                    MetadataVisibilityOption mappedElement = _mapper.Map(element);
                   _cacheService.AddOrUpdateItem(CacheableItemKey, mappedElement.Id, mappedElement);
                }
            }
            // How a missing id is reported is decided inside GetItem through allowNonExisting.
            return _cacheService.GetItem<MetadataVisibilityOptionsRecord, MetadataVisibilityOption, long?>(CacheableItemKey,
                 () => _repository.GetAll(),
                 _mapper,
                 (e) => e.Id,
                 id,
                 allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(MetadataVisibilityOption metadataVisibilityOption)
        {
            Logger.Trace("Attempts to save MetadataVisibilityOption with id " + metadataVisibilityOption.Id);

            // Validation runs before mapping, so an invalid object never reaches the repository.
            // All errors are gathered and thrown together in one DataValidationException.
            List<IEntityModelError> errors = ValidateBeforeSave(metadataVisibilityOption).ToList();

            if (errors.Any())
            {
                throw new DataValidationException(metadataVisibilityOption.PrintableIdentifier,
                     "The object can't be saved with its current values", errors);
            }
                MetadataVisibilityOptionsRecord visibilityRecord = _mapper.ReverseMap(metadataVisibilityOption); 
                _repository.Save(visibilityRecord);
                // The id is read from the record after the repository call, so a new object has
                // its id before it is indexed in the cache.
                metadataVisibilityOption.Id = visibilityRecord.MetadataVisibilityOptionId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, metadataVisibilityOption.Id, metadataVisibilityOption);
        }

        public void SaveList(IList<MetadataVisibilityOption> metadataVisibilityOptions)
        {
            // Every item is validated before any is written, so a single invalid item aborts the
            // whole list and nothing is saved.
            foreach (MetadataVisibilityOption visibilityOption in metadataVisibilityOptions)
            {
                List<IEntityModelError> errors = ValidateBeforeSave(visibilityOption).ToList();

                if (errors.Any())
                {
                    throw new DataValidationException(visibilityOption.PrintableIdentifier,
                         "The object can't be saved with its current values", errors);
                }
            }
                List<MetadataVisibilityOptionsRecord> visibilityRecords = _mapper.ReverseMapList(metadataVisibilityOptions);
                _repository.SaveList(visibilityRecords);
                // Options and records are paired by index, so this relies on ReverseMapList and
                // SaveList keeping list order. Items before a throwing item have already been
                // updated and cached.
                for (int i = 0; i < visibilityRecords.Count; i++)
                {
                    MetadataVisibilityOption visibilityOption = metadataVisibilityOptions[i];
                    MetadataVisibilityOptionsRecord visibilityRecord = visibilityRecords[i];
                    if (visibilityRecord == null)
                    {
                        throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXPECTED_NULL_OBJECT,
                            "Null object returned from DAL after Save");
                    }
                    // A zero id is taken to mean the data layer assigned no id.
                    if (visibilityRecord.MetadataVisibilityOptionId == 0)
                    {
                        throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXPECTED_NULL_OBJECT,
                            "Null id or default value id returned from DAL after Save");
                    }
                    // A new item with a null Id accepts any id. An existing item must get its own
                    // id back: an option with Id 7 paired with a record reporting 9 throws.
                    if (visibilityOption.Id != null && visibilityOption.Id != visibilityRecord.MetadataVisibilityOptionId)
                    {
                        throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXPECTED_NULL_OBJECT,
                            "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                    }
                    visibilityOption.Id = visibilityRecord.MetadataVisibilityOptionId;
                    _cacheService.AddOrUpdateItem(CacheableItemKey, visibilityOption.Id, visibilityOption);
                }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataVisibilityOption metadataVisibilityOption)
        {
            return metadataVisibilityOption.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(MetadataVisibilityOption metadataVisibilityOption)
        {
            Logger.Trace("Attempts to delete MetadataVisibilityOption with id " + metadataVisibilityOption?.Id);

            // The trace above uses ?. so logging can run before this null check without throwing.
            if (metadataVisibilityOption == null)
                throw new ArgumentNullException(nameof(metadataVisibilityOption));
            if (metadataVisibilityOption.Id == null)
                throw new ArgumentException("Unable to delete MetadataVisibilityOption object with primary key = null");

            // The record is loaded fresh from the repository rather than the cache, and that
            // loaded record, not a mapped copy, is what Delete receives.
            MetadataVisibilityOptionsRecord visibilityRecord = _repository.GetById((long)metadataVisibilityOption.Id);
            if (visibilityRecord == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.NOT_FOUND, "The DAL object MetadataVisibilityOption with Id " + metadataVisibilityOption.Id + " does not exist");
            }
                _repository.Delete(visibilityRecord);

                _cacheService.RemoveItem<long?, MetadataVisibilityOption>(CacheableItemKey, metadataVisibilityOption.Id);
                // The caller's object is left without a primary key after deletion.
                metadataVisibilityOption.Id = null;
        }

        public void DeletePhysical(long metadataVisibilityOptionId)
        {
            // The stub carries only the Id, so the object overload performs the checks and the
            // lookup. The stub, with its Id cleared, is then discarded.
            MetadataVisibilityOption metadataVisibilityOption = new MetadataVisibilityOption { Id = metadataVisibilityOptionId };
            this.DeletePhysical(metadataVisibilityOption);
        }

        public void DeleteListPhysical(IList<MetadataVisibilityOption> metadataVisibilityOptions)
        {
            if (metadataVisibilityOptions == null)
                throw new ArgumentNullException(nameof(metadataVisibilityOptions));
            // Ids are checked before emptiness. An empty list returns without logging or touching
            // the repository.
            if (metadataVisibilityOptions.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete MetadataVisibilityOption object with primary key = null");
            if (!metadataVisibilityOptions.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + metadataVisibilityOptions.Count + " metadataVisibilityOptions");

                // Unlike the single delete, there is no existence check here: mapped records go
                // straight to DeleteList.
                List<MetadataVisibilityOptionsRecord> listRecords = _mapper.ReverseMapList(metadataVisibilityOptions);
                _repository.DeleteList(listRecords);
                foreach (MetadataVisibilityOption visibilityOption in metadataVisibilityOptions)
                {
                _cacheService.RemoveItem<long?, MetadataVisibilityOption>(CacheableItemKey, visibilityOption.Id);
                visibilityOption.Id = null;
            }
        }

        public bool Exists(string label, long? currentId)
        {
            // Returns true when any other option matches the text, case-insensitively, by internal
            // name or label. With currentId 5, option 5 labelled "Public" gives false, but option
            // 8 with internal name "PUBLIC" gives true. With currentId null, any matching option
            // whose Id is not null counts.
            return GetAll().Any(r =>
                (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                 string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
        }

        public MetadataVisibilityOption GetByName(string elementName)
        {
            // Returns the first match in the order of the cached collection, or null when none
            // matches.
            return GetAll().FirstOrDefault(d => d.Is(elementName));
        }

        public IEnumerable<MetadataVisibilityOption> GetAllOrdered()
        {
            // The sort runs again on each call over the collection from GetAll, using the label
            // comparer from DefaultOrderer.
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<MetadataVisibilityOption>());
        }
    }
}
