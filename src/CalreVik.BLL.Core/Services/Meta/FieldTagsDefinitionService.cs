/*
 * Keeps field tag definitions in an indexed cache under one key, filling it from the repository
 * and mapping records to business entities. Reads go through the cache. Saves validate, map back
 * to records, persist, then copy the stored id onto the entity and refresh its cache entry.
 * Deletes remove the record, evict the cached entry and set the entity's id to null. The lookup
 * helpers filter the cached set by name, label, order or linked data type.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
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

namespace CalreVik.BLL.Core.Services.Meta
{
    public class FieldTagsDefinitionService : IFieldTagsDefinitionService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly CacheServiceIndexedList _cacheService;
        private readonly FieldTagsDefinitionsRecordDALToBLLMapper _mapper;
        private readonly IFieldTagsDefinitionsRecordRepository _repository;

        private readonly IFieldTagsDefinitionDataTypeService _fieldTagsDefinitionDataTypeService;
        /// <summary>
        /// Every method uses this single key, so all of them read and write the same cached
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "FieldTagsDefinitionsCollectionKey";
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;


        public FieldTagsDefinitionService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IFieldTagsDefinitionsRecordRepository repository, FieldTagsDefinitionsRecordDALToBLLMapper mapper, IFieldTagsDefinitionDataTypeService fieldTagsDefinitionDataTypeService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _fieldTagsDefinitionDataTypeService = fieldTagsDefinitionDataTypeService;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<FieldTagsDefinition> GetAll()
        {
            // The repository load is passed as a delegate, so this call does not query the
            // repository itself; the cache service decides when to run it. Items are indexed by
            // their Id.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public FieldTagsDefinition GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {

            // A forced reload only refreshes one item when the collection is already cached;
            // otherwise the lookup below fills the whole collection anyway. If the record no
            // longer exists, the cached entry, if any, is left as it was.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                
                FieldTagsDefinitionsRecord ldap = _repository.GetById(id);
                if (ldap != null)
                {
                    FieldTagsDefinition fg = _mapper.Map(ldap);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, fg.Id, fg);
                }
            }

            // allowNonExisting is passed straight to the cache lookup, which decides what happens
            // for an id it doesn't hold.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(FieldTagsDefinition fieldTagsDefinition)
        {
            Logger.Trace("Attempts to save FieldTagsDefinition with id " + fieldTagsDefinition.Id);

            // ToList runs the validation once, so the Any check and the exception work on the same
            // materialised errors.
            IEnumerable<IEntityModelError> errors = ValidateBeforeSave(fieldTagsDefinition).ToList();
            if (errors.Any())
                throw new DataValidationException(fieldTagsDefinition.PrintableIdentifier, "The object can't be saved with its current values", errors);

            FieldTagsDefinitionsRecord objRecord = _mapper.ReverseMap(fieldTagsDefinition);
            _repository.Save(objRecord);

            // The id is read back after the repository save, so a new entity gets its stored id
            // before it is cached. For example, an entity with a null Id whose record comes back
            // as 42 is cached under 42.
            fieldTagsDefinition.Id = objRecord.FieldTagsDefinitionId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, fieldTagsDefinition.Id, fieldTagsDefinition);
        }

        public void SaveList(IList<FieldTagsDefinition> fieldTagsDefinitions)
        {
            // Every item is validated before anything is mapped or saved, so one invalid item
            // stops the whole list with nothing written.
            foreach (var fieldTagsDefinition in fieldTagsDefinitions)
            {
                IEnumerable<IEntityModelError> errors = ValidateBeforeSave(fieldTagsDefinition).ToList();
                if (errors.Any())
                    throw new DataValidationException(fieldTagsDefinition.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            List<FieldTagsDefinitionsRecord> objRecordList = _mapper.ReverseMapList(fieldTagsDefinitions);

            _repository.SaveList(objRecordList);

            // Records and entities are paired by index, which relies on ReverseMapList and
            // SaveList keeping the same count and order.
            for (int i = 0; i < objRecordList.Count; i++)
            {
                var fieldTagsDefinition = fieldTagsDefinitions[i];
                var objRecord = objRecordList[i];

                if (objRecord == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.CouldNotSave, "Null object returned from DAL after Save");

                if (objRecord.FieldTagsDefinitionId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.CouldNotSave, "Null id or default value id returned from DAL after Save");

                // An entity that already had an id must get the same id back. Entity 7 paired with
                // record 8 throws, while a null Id takes whatever was stored. A throw here comes
                // after SaveList has run, and the earlier items already have their ids and cache
                // entries updated.
                if (fieldTagsDefinition.Id != null && fieldTagsDefinition.Id != objRecord.FieldTagsDefinitionId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.CouldNotSave, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

                fieldTagsDefinition.Id = objRecord.FieldTagsDefinitionId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, fieldTagsDefinition.Id, fieldTagsDefinition);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(FieldTagsDefinition fieldTagsDefinition)
        {
            return fieldTagsDefinition.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(FieldTagsDefinition fieldTagsDefinition)
        {
            Logger.Trace("Attempts to delete FieldTagsDefinition with id " + fieldTagsDefinition?.Id);

            if (fieldTagsDefinition == null)
                throw new ArgumentNullException(nameof(fieldTagsDefinition));
            if (fieldTagsDefinition.Id == null)
                throw new ArgumentException("Unable to delete FieldTagsDefinition object with primary key = null");

            // The record is fetched first, so a missing row raises ObjectNotFound before anything
            // is deleted or evicted.
            FieldTagsDefinitionsRecord objRecord = _repository.GetById(fieldTagsDefinition.Id!.Value);
            if (objRecord == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound, "The DAL object FieldTagsDefinition with Id " + fieldTagsDefinition.Id + " does not exist");

            _repository.Delete(objRecord);
            _cacheService.RemoveItem<long?, FieldTagsDefinition>(CacheableItemKey, fieldTagsDefinition.Id);
            // The id is cleared after eviction, so the caller's instance now reads as unsaved.
            fieldTagsDefinition.Id = null;
        }

        public void DeletePhysical(long fieldTagsDefinitionId)
        {
            // A stub that carries only the id is enough, because the overload above loads the real
            // record by id before deleting it.
            FieldTagsDefinition objDALModel = new FieldTagsDefinition { Id = fieldTagsDefinitionId };
            DeletePhysical(objDALModel);
        }

        public void DeleteListPhysical(IList<FieldTagsDefinition> fieldTagsDefinitions)
        {
            if (fieldTagsDefinitions == null)
                throw new ArgumentNullException("fieldTagsDefinitions");

            // The whole list is rejected if any item lacks an id. Unlike the single delete, there
            // is no existence lookup here: records are mapped straight from the given entities.
            if (fieldTagsDefinitions.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete FieldTagsDefinition object with primary key = null");

            // An empty list returns without logging or calling the repository.
            if (!fieldTagsDefinitions.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + fieldTagsDefinitions.Count + " fieldTagsDefinitions");
            List<FieldTagsDefinitionsRecord> objList = _mapper.ReverseMapList(fieldTagsDefinitions);
            _repository.DeleteList(objList);
            foreach (var fieldTagsDefinition in fieldTagsDefinitions!)
            {
                _cacheService.RemoveItem<long?, FieldTagsDefinition>(CacheableItemKey, fieldTagsDefinition.Id);
                fieldTagsDefinition.Id = null;
            }
        }

        public bool Exists(string label, long? currentId)
        {
            // Matches either the internal name or the label, ignoring case, and skips currentId.
            // With an existing "color" whose id is 3: Exists("Color", 3) is false, while
            // Exists("Color", 5) and Exists("Color", null) are true.
            return GetAll().Any(r => (String.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || String.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
        }

        public FieldTagsDefinition GetByName(string elementName)
        {
            // Returns the first match in cached order, or null when none matches.
            return GetAll().FirstOrDefault(d => d.Is(elementName));
        }

        public IEnumerable<FieldTagsDefinition> GetAllOrdered()
        {
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<FieldTagsDefinition>());
        }

        public IEnumerable<FieldTagsDefinition> GetByDataType(long dataTypeId)
        {
            // The links are materialised once, so the inner Any doesn't query the link service
            // again for each definition. The result keeps only enabled definitions and stays lazy
            // over GetAll.
            var tagsDefinitionDataTypes = _fieldTagsDefinitionDataTypeService.GetAll().Where(f => f.DataTypeId == dataTypeId).ToList();
            return GetAll().Where(f => f.Enabled && tagsDefinitionDataTypes.Any(t => t.FieldTagsDefinitionId == f.Id));
        }
    }
}
