/*
 * Gives cached, in-memory access to field-domain property entities and keeps that cache in step
 * with the repository when entities are saved or deleted. Reads load the whole repository set once
 * through the mapper into a cache collection keyed by entity Id, and every lookup then filters
 * that collection. Saves validate first, reverse-map to records, persist, copy the stored id back
 * onto each entity and then update its cache entry. Deletes remove the records, drop the cache
 * entries and clear each entity's Id. All methods share one cache collection, named by a single
 * constant key.
 */
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.DAL.Model;

namespace CalreVik.BLL.Core.Services.ValueList
{
    public class FieldDomainPropertiesService : IFieldDomainPropertiesService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly FieldDomainPropertiesRecordDALToBLLMapper _mapper;
        private readonly IFieldDomainPropertiesRecordRepository _repository;

        /// <summary>
        /// Single key for the whole cached collection; every read, save and delete in this class
        /// addresses the cache through it.
        /// </summary>
        private const string CacheableItemKey = "FieldDomainPropertysCollectionKey";

        public FieldDomainPropertiesService(CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IFieldDomainPropertiesRecordRepository repository,
            FieldDomainPropertiesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<FieldDomainProperty> GetAll()
        {
            // Hands the cache service a full-load delegate, the mapper and the Id key selector, so
            // it has what it needs to build the collection under CacheableItemKey.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public FieldDomainProperty GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The refresh runs only when the collection is already cached; if the repository
            // returns no record, the cache is left as it was before GetItem reads it.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                FieldDomainPropertiesRecord? fieldDomainProperty = _repository.GetById(id);

                if (fieldDomainProperty is not null)
                {
                    FieldDomainProperty bllFieldDomainProperty = _mapper.Map(fieldDomainProperty);

                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllFieldDomainProperty.Id, bllFieldDomainProperty);
                }
            }

            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(FieldDomainProperty fieldDomainProperty)
        {
            Logger.Trace("Attempts to save FieldDomainProperty with id " + fieldDomainProperty.Id);

            // The validation errors are turned into a list once, so the Any check and the
            // exception both use the same set of errors.
            var validationErrors = ValidateBeforeSave(fieldDomainProperty).ToList();

            if (validationErrors.Any())
            {
                throw new DataValidationException(fieldDomainProperty.PrintableIdentifier, "The object can't be saved with its current values",
                    validationErrors);
            }
            var fieldDomainPropertyRecord = _mapper.ReverseMap(fieldDomainProperty);

            _repository.Save(fieldDomainPropertyRecord);

            // The repository sets the key on the record it saved, and copying it back gives a new
            // entity its generated Id before the entity goes into the cache.
            fieldDomainProperty.Id = fieldDomainPropertyRecord.FieldDomainPropertyId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, fieldDomainProperty.Id, fieldDomainProperty);
        }

        public void SaveList(IList<FieldDomainProperty> fieldDomainPropertys)
        {
            // Every item is validated before any is saved, so one invalid item stops the whole
            // list from reaching the repository.
            foreach (var fieldDomainProperty in fieldDomainPropertys)
            {
                var validationErrors = ValidateBeforeSave(fieldDomainProperty).ToList();

                if (validationErrors.Any())
                {
                    throw new DataValidationException(fieldDomainProperty.PrintableIdentifier, "The object can't be saved with its current values",
                        validationErrors);
                }
            }

            var recordFieldDomainPropertys = _mapper.ReverseMapList(fieldDomainPropertys);

            _repository.SaveList(recordFieldDomainPropertys);

            // The records are paired with the entities by index, so ReverseMapList must keep the
            // input order and count.
            for (var i = 0; i < recordFieldDomainPropertys.Count; i++)
            {
                var bllFieldDomainProperty = fieldDomainPropertys[i];
                var dalFieldDomainProperty = recordFieldDomainPropertys[i];

                if (dalFieldDomainProperty is null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullValue,
                        "Null object returned from DAL after Save");

                // A zero id counts as not persisted, since a saved record is expected to carry a
                // generated key.
                if(dalFieldDomainProperty.FieldDomainPropertyId==0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullValue,
                        "Null id or default value id returned from DAL after Save");

                // An entity that already has an Id must get the same key back, for example Id 5
                // with record id 5 passes but Id 5 with record id 7 throws; an entity with a null
                // Id simply takes the new key.
                if (bllFieldDomainProperty.Id.HasValue)
                {
                    if (bllFieldDomainProperty.Id != dalFieldDomainProperty.FieldDomainPropertyId)
                        throw new TechnicalException(TechnicalExceptionCodesEnum.NullValue,
                            "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                bllFieldDomainProperty.Id = dalFieldDomainProperty.FieldDomainPropertyId;

                _cacheService.AddOrUpdateItem(CacheableItemKey, bllFieldDomainProperty.Id, bllFieldDomainProperty);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(FieldDomainProperty fieldDomainProperty)
        {
            return fieldDomainProperty.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(FieldDomainProperty fieldDomainProperty)
        {
            // The null-conditional is needed because the log line runs before the null check
            // below.
            Logger.Trace("Attempts to delete FieldDomainProperty with id " + fieldDomainProperty?.Id);

            if (fieldDomainProperty == null)
                throw new ArgumentNullException(nameof(fieldDomainProperty));

            if (fieldDomainProperty.Id == null)
                throw new ArgumentException("Unable to delete FieldDomainProperty object with primary key = null");

            // The record is read back from the repository instead of reverse-mapped, so deleting
            // an id with no stored row raises NoDataFound.
            var fieldDomainPropertyRecord =
                _repository.GetById(fieldDomainProperty.Id.Value);

            if (fieldDomainPropertyRecord is null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NoDataFound,
                    "The DAL object FieldDomainProperty with Id " + fieldDomainProperty.Id + " does not exist");

            _repository.Delete(fieldDomainPropertyRecord);

            _cacheService.RemoveItem<long?, FieldDomainProperty>(CacheableItemKey, fieldDomainProperty.Id);

            // A null Id marks the entity as no longer persisted, and a second delete of it fails
            // the null-key check.
            fieldDomainProperty.Id = null;
        }

        public void DeleteListPhysical(IList<FieldDomainProperty> fieldDomainProperties)
        {
            if (fieldDomainProperties == null)
            {
                throw new ArgumentNullException(nameof(fieldDomainProperties));
            }

            // The null-key check runs before the empty check; an empty list returns without
            // calling the repository, and unlike the single delete the records are not reloaded
            // first.
            if (fieldDomainProperties.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete FieldDomainProperty object with primary key = null");
            }
            if (!fieldDomainProperties.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + fieldDomainProperties.Count + " fieldDomainProperties");

            var dals = _mapper.ReverseMapList(fieldDomainProperties);

            _repository.DeleteList(dals);

            foreach (var fieldDomainProperty in fieldDomainProperties)
            {
                _cacheService.RemoveItem<long?, FieldDomainProperty>(CacheableItemKey, fieldDomainProperty.Id);
                fieldDomainProperty.Id = null;
            }
        }

        public IEnumerable<FieldDomainProperty> GetAllByValueListId(long valueListId)
        {
            return GetAll().Where(f => f.ValueListId == valueListId);
        }

        public FieldDomainProperty FindBy(long valueListId, long fieldId, long? domainId)
        {
            // DomainId is compared with ==, so a null domainId matches only entries without a
            // domain.
            return GetAll().FirstOrDefault(f => f.ValueListId == valueListId && f.FieldId == fieldId && f.DomainId == domainId);
        }

        public IEnumerable<FieldDomainProperty> FindBy(long valueListId, long fieldId)
        {
            return GetAll().Where(f => f.ValueListId == valueListId && f.FieldId == fieldId);
        }

        public FieldDomainProperty FindBy(long fieldId, long? domainId, bool authorizedDefaultForDomain)
        {
            // The candidates are entries for the field whose domain equals domainId, plus
            // domainless defaults when authorizedDefaultForDomain is true. MinBy orders false
            // before true, so an entry with a domain wins. For fieldId 3, domainId 9 and the flag
            // set, entries (3,9) and (3,null) give (3,9), and (3,null) alone gives the default. If
            // nothing matches, the result is null. When domainId is null, domainless entries match
            // through the equality even if the flag is false.
            return GetAll().Where(f => (f.FieldId == fieldId) && 
                                       ((!f.DomainId.HasValue && authorizedDefaultForDomain) || f.DomainId == domainId)).MinBy(f=>!f.DomainId.HasValue);
        }

        public IEnumerable<FieldDomainProperty> FindByFieldId(long fieldId)
        {
            // Like the other finders, this filters the cached collection lazily, so the result
            // reflects the cache at the time it is enumerated.
            return GetAll().Where(f => f.FieldId == fieldId);
        }
    }
}
