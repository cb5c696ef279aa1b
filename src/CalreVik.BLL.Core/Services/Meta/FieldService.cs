/*
 * Serves Field metadata from one keyed cache collection, which GetAll fills from the repository's
 * full record list, maps to business entities and indexes by Id. Most queries filter that cached
 * collection in memory, so the repository is read again only when GetById forces a reload,
 * DeletePhysical checks existence, or ClearCache drops the key. Saves validate first, reverse-map
 * to records, persist, then copy the stored id back and refresh the cache entry. Physical deletes
 * remove the record, evict the cache entry and set the entity's Id to null. Name-based lookups
 * build a FieldCriteria and go through GetByFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Utilities.Predicates;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class FieldService : IFieldService, IDataReadService<Field>
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly FieldsRecordDALToBLLMapper _mapper;
        private readonly IFieldsRecordRepository _repository;

        /// <summary>
        /// Single key for the whole Field collection; every cache read, update, removal and cleanup
        /// in this class uses it, so they all act on the same list.
        /// </summary>
        private const string CacheableItemKey = "FieldsCollectionKey";

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public FieldService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IFieldsRecordRepository repository, FieldsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }
        /// <summary>
        /// Passes the loader, the mapper and the Id selector to the cache service, which uses them
        /// to build the indexed list under the key; every other query here starts from this call.
        /// </summary>
        public IEnumerable<Field> GetAll()
        {
            return _cacheService.GetEnumerable(CacheableItemKey,
                    () => _repository.GetAll(),
                    _mapper,
                    e => e.Id);
        }
        /// <summary>
        /// Case-sensitive exact match on InternalName. Deletion is tested through both DeleteTime
        /// and DeleteUserId rather than IsDeleted, so a field with either value set is left out.
        /// </summary>
        public IEnumerable<Field> GetByInternalName(string fieldKey)
        {
            return GetAll().Where(f => f.InternalName == fieldKey && !f.DeleteTime.HasValue && !f.DeleteUserId.HasValue);
        }
        /// <summary>
        /// If several live fields of the type carry the ordering flag, the first in cached order is
        /// returned; null when none do.
        /// </summary>
        public Field GetFieldToOrderingPortal(MetadataType metadataType)
        {
            return GetAll().Where(f => f.UsedToOrderInPortal == true && f.MetadataTypeId == metadataType.Id &&
                                       !f.DeleteTime.HasValue && !f.DeleteUserId.HasValue).FirstOrDefault();
        }
        public Field GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A single entry is refreshed only when the collection is already cached; otherwise
            // the GetItem call below loads the full list from the repository anyway.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var field = _repository.GetById(id);
                // When the repository has no record for the id, any entry already cached under
                // that id is left as it is.
                if (field != null)
                {
                    var mappedEntity = _mapper.Map(field);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, mappedEntity.Id, mappedEntity);
                }
            }

            var result = _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id,
                id, allowNonExisting);
            return result;
        }

        public List<Field> GetByIds(List<long> fieldIds)
        {
            // Reads Id.Value, so this relies on cached fields having an Id; Save and SaveList
            // assign one before caching. Deleted fields are included, and the result follows
            // cached order, not the order of fieldIds.
            return GetAll().Where(mt => fieldIds.Contains(mt.Id.Value)).ToList();
        }

        /// <summary>
        /// Matches either InternalName or label, ignoring case, so "name" finds a field whose
        /// InternalName is "Name". Excluding currentId keeps a field being edited from matching
        /// itself. When currentId is null, every field with an Id passes that test.
        /// </summary>
        public Field GetForAssociationDefinition(string label, long? currentId, long associationDefinitionId)
        {
            var result = GetAll().FirstOrDefault(f =>
                    associationDefinitionId == f.AssociationDefinitionId && f.Id != currentId && !f.IsDeleted
                    && (string.Equals(f.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(f.GetLabel(), label, StringComparison.OrdinalIgnoreCase)));
            return result;
        }

        public List<Field> GetForFieldCategoryIds(List<long> fieldCategoryIds)
        {
            // Fields with no category are skipped before FieldCategoryId.Value is read, so they
            // never match.
            return GetAll().Where(f => f.FieldCategoryId.HasValue && fieldCategoryIds.Contains(f.FieldCategoryId.Value) && !f.IsDeleted).ToList();
        }
        /// <summary>
        /// Compares only the label, not InternalName; ExistsForMetadataType checks both.
        /// </summary>
        public bool ExistHomonymByLabelForMetadataType(string label, long? currentId, long metadataTypeId)
        {
            var result = GetAll().FirstOrDefault(f => metadataTypeId == f.MetadataTypeId && f.Id != currentId && !f.IsDeleted
                                    && string.Equals(f.GetLabel(), label, StringComparison.OrdinalIgnoreCase));
            return result != null;
        }
        public bool ExistHomonymByLabelForAssociationDefinition(string label, long? currentId, long associationDefinitionId)
        {
            var result = GetAll().FirstOrDefault(f =>
                    associationDefinitionId == f.AssociationDefinitionId && f.Id != currentId && !f.IsDeleted
                                                                         && string.Equals(f.GetLabel(), label, StringComparison.OrdinalIgnoreCase));
            return result != null;
        }
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }
        public void Save(Field field)
        {
            // Fields flagged for deletion skip validation, because their values are about to be
            // removed rather than stored.
            if (!field.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save Field with id " + field.Id);

                var validationErrors = ValidateBeforeSave(field).ToList();
                if (validationErrors.Any())
                {
                    throw new DataValidationException(field.PrintableIdentifier,
                        "The object can't be saved with its current values", validationErrors);
                }
            }

            // The record is saved whether the field is being written or deleted; the repository
            // decides from the mapped record which it does.
            var record = _mapper.ReverseMap(field);

            _repository.Save(record);

            // After a delete the flag is reset so the entity can be saved normally later. Its Id
            // and the cache are left untouched here.
            if (field.DeleteAtNextSave)
            {
                field.DeleteAtNextSave = false;
                return;
            }

            // The repository sets FieldId on the record, so a new field gets its generated id here
            // before it is cached under that id.
            field.Id = record.FieldId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, field.Id, field);
        }


        public void SaveList(IList<Field> fields)
        {
            // Every non-deleting item is validated before anything is persisted, so a single
            // invalid field stops the whole batch before the repository call.
            foreach (var entity in fields.Where(u => u.DeleteAtNextSave == false))
            {
                var validationErrors = ValidateBeforeSave(entity).ToList();
                if (validationErrors.Any())
                {
                    throw new DataValidationException(entity.PrintableIdentifier,
                        "The object can't be saved with its current values", validationErrors);
                }
            }

            var records = _mapper.ReverseMapList(fields);

            _repository.SaveList(records);

            // Relies on the repository returning records index-aligned with the input list. These
            // checks run after SaveList has already persisted, so a failure at index i leaves the
            // earlier entities updated and cached.
            for (int i = 0; i < records.Count; i++)
            {
                var entity = fields[i];
                var record = records[i];

                if (record == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectCanNotBeSaved,
                        "Null object returned from DAL after Save");
                if (record.FieldId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectCanNotBeSaved,
                        "Null id or default value id returned from DAL after Save");
                }


                // An existing entity must come back with its own id. Entity Id 5 with record
                // FieldId 7 throws. A new entity with a null Id passes and receives the record's
                // id below.
                if (entity.Id != null && entity.Id != record.FieldId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectCanNotBeSaved,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                if (entity.DeleteAtNextSave)
                {
                    entity.DeleteAtNextSave = false;
                    continue;
                }
                entity.Id = record.FieldId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, entity.Id, entity);
            }
        }
        public IEnumerable<IEntityModelError> ValidateBeforeSave(Field field)
        {
            // Save and SaveList call ToList on this sequence, so validation runs once per save.
            return field.Validate(_modelAnomalyFactory);
        }
        public void DeletePhysical(Field field)
        {
            if (field == null)
                throw new ArgumentNullException(nameof(field));

            Logger.Trace("Attempts to delete Field with id " + field.Id);

            if (field.Id == null)
                throw new ArgumentException("Unable to delete Field object with primary key = null");

            // The record is loaded first so that a missing row raises MissingElementException
            // instead of reaching Delete.
            var record = _repository.GetById(field.Id.Value);

            if (record == null)
                throw new MissingElementException(field.Id, typeof(Field), "The DAL object Field with Id " + field.Id + " does not exist");

            _repository.Delete(record);

            _cacheService.RemoveItem<long?, Field>(CacheableItemKey, field.Id);

            // A null Id marks the entity as no longer persisted, matching its removal from the
            // cache above.
            field.Id = null;
        }
        public void DeleteListPhysical(IList<Field> fields)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));

            // Null ids are rejected before the empty check. Unlike DeletePhysical, records are
            // reverse-mapped rather than loaded, so no existence check is made per item.
            if (fields.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete Field object with primary key = null");

            if (!fields.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + fields.Count + " fields");

            var records = _mapper.ReverseMapList(fields);

            _repository.DeleteList(records);

            foreach (var item in fields)
            {
                _cacheService.RemoveItem<long?, Field>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }
        public long? GetMetadataTypeIdByField(long fieldId)
        {
            long? result = null;

            // Searches the cached list, deleted fields included, and returns null for an unknown
            // id.
            var field = GetAll().FirstOrDefault(f => f.Id == fieldId);

            if (field != null)
                result = field.MetadataTypeId;

            return result;
        }
        public IEnumerable<Field> GetAllOrdered()
        {
            return GetAll().OrderBy(DefaultOrderer.DisplayOrderOrderer<Field>());
        }
        public IEnumerable<Field> GetByFilter(FieldCriteria fieldCriteria, bool applySorting = false)
        {
            var predicateRunner = new PredicateRunner();  
            // The predicate runs over a materialized copy of the cached list. Sorting is optional,
            // and without it callers get cached order, so FirstOrDefault picks the earliest cached
            // match.
            var result = predicateRunner.SafeExecute<Field>(fieldCriteria.WherePredicate(), GetAll().ToList()); 

            if (applySorting)
            {
                result = result.OrderBy(DefaultOrderer.DisplayOrderOrderer<Field>());
            }

            return result;
        }
        public IEnumerable<Field> GetAllForAssociationDefinition(AssociationDefinition associationDefinition)
        {
            var result = GetAll().Where(f => associationDefinition.Id == f.AssociationDefinitionId && !f.IsDeleted);
            return result;
        }

        public IEnumerable<Field> GetAllParentFields(List<long> fieldIds)
        {
            // Doubled braces in an interpolated string are escapes, so fid 42 produces "{{F:42}}".
            // Only fields whose ReferenceField equals that token exactly are returned.
            var references = fieldIds.Select(fid => $"{{{{F:{fid}}}}}").ToList();
            var result = GetAll().Where(f => references.Contains(f.ReferenceField) && !f.IsDeleted);
            return result;
        }

        public Field GetForMetadataType(string label, long? currentId, long metadataTypeId)
        {
            // Same matching as GetForAssociationDefinition, but scoped to a metadata type.
            var result = GetAll().FirstOrDefault(f =>
                    metadataTypeId == f.MetadataTypeId && f.Id != currentId && !f.IsDeleted
                    && (string.Equals(f.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(f.GetLabel(), label, StringComparison.OrdinalIgnoreCase)));
            return result;
        }
        public IEnumerable<Field> GetAllForMetadataType(MetadataType metadataType)
        {
            var result = GetAll().Where(f => f.MetadataTypeId == metadataType.Id && !f.IsDeleted);
            return result;
        }

        public IEnumerable<Field> GetAllForMetadataTypeId(long metadataTypeId)
        {
            var result = GetAll().Where(f => f.MetadataTypeId == metadataTypeId && !f.IsDeleted);
            return result;
        }

        public Field GetFieldByName(string name, FieldAssociableElement fieldAssociable,
            bool allowMissing = false,
            bool excludeDeleted = false)
        {
            FieldCriteria criteria;

            // The visibility filter is the only thing excludeDeleted changes; categories are never
            // filtered here, and the second criteria argument is always null.
            if (excludeDeleted)
                criteria = new FieldCriteria(fieldAssociable, null, name, FieldVisibilityFilter.ShowOnlyNotDeleted,
                        CategoryVisibilityFilter.ShowAll);
            else
                criteria = new FieldCriteria(fieldAssociable, null, name, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll);

            var field = GetByFilter(criteria).FirstOrDefault();

            // The null-conditional in the message keeps a null fieldAssociable from causing a
            // second exception while building the error.
            if (field == null && !allowMissing)
                throw new MissingElementException(name, typeof(Field),
                    "Unable to find the requested field for entity " + fieldAssociable?.PrintableIdentifier);

            return field;
        }

        public IEnumerable<Field> GetValueListFieldsForMetadataType(long metadataTypeId)
        {
            // Starting from GetAllOrdered keeps display order. Deletion is tested through both
            // delete columns, and DataType is dereferenced for every field of the type.
            return GetAllOrdered().Where(f => f.MetadataTypeId == metadataTypeId && f.DeleteUserId == null && f.DeleteTime == null &&
                                              f.DataType.InternalName == "PredefinedList").ToList();
        }

        public IEnumerable<Field> GetValueListFieldsForAssociationDefinition(long associationDefinitionId)
        {
            return GetAllOrdered().Where(f => f.AssociationDefinitionId == associationDefinitionId && f.DeleteTime == null &&
                                              f.DeleteUserId == null &&
                                              f.DataType.InternalName == "PredefinedList").ToList();
        }

        public long? GetAssociationDefinitionIdByField(long fieldId)
        {
            long? result = null;

            // Unlike GetMetadataTypeIdByField, this goes through GetById with default arguments,
            // so an unknown id is handled as the cache's GetItem treats allowNonExisting false.
            var field = GetById(fieldId);

            if (field != null)
                result = field.AssociationDefinitionId;

            return result;
        }

        public Field GetDomainField(MetadataType metadataType, bool allowMissing = false)
        {
            // No excludeDeleted argument is passed, so this and the Url and Ranking lookups can
            // return a deleted field, unlike the Description, Name and Uid lookups below.
            return GetFieldByName("DomainId", metadataType, allowMissing);
        }

        public Field GetUrlField(MetadataType metadataType, bool allowMissing = false)
        {
            return GetFieldByName("ToolUrl", metadataType, allowMissing);
        }

        public Field GetRankingField(MetadataType metadataType, bool allowMissing = false)
        {
            return GetFieldByName("Ranking", metadataType, allowMissing);
        }
        public IEnumerable<Field> GetMainLabelField(FieldAssociableElement fieldAssociable, bool allowMissing = false)
        {
            // Both the field and its category must be visible and not deleted.
            var criteria = new FieldCriteria(fieldAssociable, null, null,
                FieldVisibilityFilter.ShowOnlyVisible | FieldVisibilityFilter.ShowOnlyNotDeleted,
                CategoryVisibilityFilter.ShowOnlyVisible | CategoryVisibilityFilter.ShowOnlyNotDeleted);
            criteria.IsMainLabel = true;

            // Several fields can be main labels. Ordering by category and then DisplayOrder puts
            // the first category's earliest field first.
            var fields = GetByFilter(criteria);

            if (!fields.Any() && !allowMissing)
                throw new MissingElementException("Name field", typeof(Field),
                    "Unable to find the MainLabel field for metadataType " + fieldAssociable?.PrintableIdentifier);

            return fields.OrderBy(f => f.FieldCategoryId).ThenBy(f => f.DisplayOrder);
        }

        public Field GetDescriptionField(FieldAssociableElement fieldAssociable, bool allowMissing = false)
        {
            return GetFieldByName("Description", fieldAssociable, allowMissing, excludeDeleted: true);
        }

        public Field GetNameField(FieldAssociableElement fieldAssociable, bool allowMissing = false)
        {
            return GetFieldByName("Name", fieldAssociable, allowMissing, excludeDeleted: true);
        }

        public Field GetUidField(FieldAssociableElement fieldAssociable, bool allowMissing = false)
        {
            return GetFieldByName("Uid", fieldAssociable, allowMissing, excludeDeleted: true);
        }

        public Field GetQualificationField(FieldAssociableElement fieldAssociable, bool allowMissing = false)
        {
            return GetFieldByName("Qualification", fieldAssociable, allowMissing, excludeDeleted: true);
        }

        public Field GetReferenceData(FieldAssociableElement fieldAssociable, bool allowMissing = false)
        {
            return GetFieldByName("IsReferenceData", fieldAssociable, allowMissing, excludeDeleted: true);
        }

        public List<Field> GetReferenceFieldsFor(List<long?> fieldIds)
        {
            // Matches fields whose ReferenceField yields one of the given ids through
            // ExtractEntityId. Deleted fields are not excluded.
            var result = GetAll().Where(f => fieldIds.Contains(f.ReferenceField.ExtractEntityId())).ToList();
            return result;
        }

        public bool ExistsForMetadataType(string label, long? currentId, long metadataTypeId)
        {
            // Wraps GetForMetadataType, so InternalName matches count.
            // ExistHomonymByLabelForMetadataType compares labels only.
            var existingField = GetForMetadataType(label, currentId, metadataTypeId);

            var result = existingField != null;

            return result;
        }

        public bool ExistsForAssociationDefinition(string label, long? currentId, long associationDefinitionId)
        {
            var existingField = GetForAssociationDefinition(label, currentId, associationDefinitionId);

            var result = existingField != null;

            return result;
        }

        public IEnumerable<Field> GetFieldsForCompositeKey(FieldAssociableElement fieldAssociableElement)
        {
            var filter = new FieldCriteria(fieldAssociableElement, null, null, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowAll);
            filter.OnlyIsPartOfCompositeKey = true;

            var fields = GetByFilter(filter).ToList();

            // With no live fields flagged as part of the composite key, the main-label fields are
            // used instead. For example, zero key fields and one main label give a one-field key.
            if (!fields.Any())
            {
                filter = new FieldCriteria(fieldAssociableElement, null, null, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowAll);
                filter.IsMainLabel = true;
                fields = GetByFilter(filter).ToList();
            }

            // Ordering by Id gives the same field order on every call.
            var result = fields.OrderBy(f => f.Id);

            return result;
        }
    }
}
