/*
 * Gives cached access to field categories and saves or deletes them through a repository. Reads go
 * through a shared indexed-list cache under one key, filled from the repository's GetAllNonDeleted
 * records mapped to business objects keyed by Id. Lookups, ordering, name checks and the
 * display-order maximum all read that cached set. Saves validate items not flagged for deletion,
 * map them back, persist them, then copy stored ids onto the business objects and update or evict
 * their cache entries. Physical deletes remove records from the repository, evict them from the
 * cache and null the object's Id.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class FieldCategoryService : Abstractions.IFieldCategoryService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly ModelValidation.IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly Mapping.DALToBLL.FieldCategoriesRecordDALToBLLMapper _mapper;
        private readonly IFieldCategoriesRecordRepository _repository;

        /// <summary>
        /// Single cache key for the whole collection; every read and cache update in this service
        /// uses it.
        /// </summary>
        private const string CacheableItemKey = "FieldCategoriesCollectionKey"; 

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public FieldCategoryService(CacheServiceIndexedList cacheService,
            ModelValidation.IEntityModelErrorFactory modelAnomalyFactory, IFieldCategoriesRecordRepository repository,
            Mapping.DALToBLL.FieldCategoriesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<FieldCategory> GetAll()
        {
            // Hands the cache the repository loader, the mapper and the Id key selector so it can
            // build the keyed collection when it needs to.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAllNonDeleted(), _mapper, e => e.Id);
        }

        public FieldCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload refreshes only the one item, and only when the collection is already
            // cached. Otherwise the GetItem call below loads the whole collection itself. If the
            // repository returns null, any cached entry is left as it is.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var dalElement = _repository.GetById(id);
                if(dalElement != null)
                {
                    var bllElement = _mapper.Map(dalElement);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllElement.Id, bllElement); 
                }
            }

            // allowNonExisting is passed straight to the cache, which decides what a missing id
            // yields.
            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAllNonDeleted(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(FieldCategory fieldCategory)
        {
            // Items flagged for deletion skip validation, so an invalid object can still be
            // logically deleted.
            if (!fieldCategory.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save FieldCategory with id " + fieldCategory.Id);

                var modelErrors = ValidateBeforeSave(fieldCategory).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(fieldCategory.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
                }
            }
            else
                Logger.Trace("Attempts to logical delete FieldCategory with id " + fieldCategory.Id);

            // The mapped record is saved and its FieldCategoryId is then read back as the object's
            // stored id.
            var fieldCategoryDal = _mapper.ReverseMap(fieldCategory);

            _repository.Save(fieldCategoryDal);

            if (fieldCategory.DeleteAtNextSave)
            {
                // After a logical delete the entry is evicted, the Id cleared and the flag reset,
                // so a later Save is not another delete.
                _cacheService.RemoveItem<long?, FieldCategory>(CacheableItemKey, fieldCategory.Id);
                fieldCategory.Id = null;
                fieldCategory.DeleteAtNextSave = false;
            }
            else
            {
                fieldCategory.Id = fieldCategoryDal.FieldCategoryId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, fieldCategory.Id, fieldCategory);
            }
        }

        public void SaveList(IList<FieldCategory> fieldCategorys)
        {
            // Every non-deleted item is validated before anything is saved, so one invalid item
            // stops the whole batch before the repository is called.
            foreach (var fieldCategory in fieldCategorys.Where(u => !u.DeleteAtNextSave))
            {
                var modelErrors = ValidateBeforeSave(fieldCategory).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(fieldCategory.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
                }
            }

            var fieldCategoryDals = _mapper.ReverseMapList(fieldCategorys);
            _repository.SaveList(fieldCategoryDals);

            // Pairs items by index, so the DAL list must keep the input order. Example: input [A
            // with Id 5, new B] and stored ids [5, 12] leave A at 5 and give B 12. If A came back
            // as 7, the mismatch check throws, and items already handled keep their cache updates.
            for (var i = 0; i < fieldCategoryDals.Count; i++)
            {
                var fieldCategory = fieldCategorys[i];
                var fieldCategoryDal = fieldCategoryDals[i];

                if (fieldCategoryDal == null)
                    throw new TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.SucessOfSaveNotPreserved, "Null object returned from DAL after Save");

                // A zero id counts as a failed save.
                if (fieldCategoryDal.FieldCategoryId == default(long))
                    throw new TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.SucessOfSaveNotPreserved, "Null id or default value id returned from DAL after Save");

                if (fieldCategory.Id.HasValue && fieldCategory.Id != fieldCategoryDal.FieldCategoryId)
                    throw new TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.SucessOfSaveNotPreserved, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");


                if (fieldCategory.DeleteAtNextSave)
                {
                    _cacheService.RemoveItem<long?, FieldCategory>(CacheableItemKey, fieldCategory.Id);
                    fieldCategory.Id = null;
                    fieldCategory.DeleteAtNextSave = false;
                }
                else
                {
                    fieldCategory.Id = fieldCategoryDal.FieldCategoryId;
                    _cacheService.AddOrUpdateItem(CacheableItemKey, fieldCategory.Id, fieldCategory);
                }
            }
        }

        public IEnumerable<Framework.ModelValidation.IEntityModelError> ValidateBeforeSave(FieldCategory fieldCategory)
        {
            return fieldCategory.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(FieldCategory fieldCategory)
        {
            Logger.Trace("Attempts to delete FieldCategory with id " + fieldCategory);

            if (fieldCategory == null)
                throw new ArgumentNullException("fieldCategory");

            if (fieldCategory.Id == null)
                throw new ArgumentException("Unable to delete FieldCategory object with primary key = null");

            // Reloads the stored record by id instead of mapping the given object. A missing
            // record raises MissingElementException, and the cache is left untouched.
            var tempDal = _repository.GetById(fieldCategory.Id.Value);

            if (tempDal == null)
            {
                throw new MissingElementException(fieldCategory.Id, typeof(Field), "The DAL object Field with Id " + fieldCategory.Id + " does not exist");
            }

            _repository.Delete(tempDal);

            _cacheService.RemoveItem<long?, FieldCategory>(CacheableItemKey, fieldCategory.Id);
            fieldCategory.Id = null;
        }

        public void DeleteListPhysical(IList<FieldCategory> fieldCategorys)
        {
            if(fieldCategorys == null)
                throw new ArgumentNullException("fieldCategorys");

            // Ids are checked before the empty check, and an empty list returns without logging or
            // calling the repository.
            if (fieldCategorys.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete FieldCategory object with primary key = null");

            if (!fieldCategorys.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + fieldCategorys.Count + " fieldCategorys");
            // Unlike DeletePhysical, records are mapped from the given objects without first
            // checking that they exist.
            var daoFields = _mapper.ReverseMapList(fieldCategorys);
            _repository.DeleteList(daoFields);
            foreach(var fieldCategory in fieldCategorys)
            {
                _cacheService.RemoveItem<long?, FieldCategory>(CacheableItemKey, fieldCategory.Id);
                fieldCategory.Id = null;
            }
        }

        public IEnumerable<FieldCategory> GetAllOrdered()
        {
            // Sort rules come from DisplayOrderOrderer, applied to the cached set.
            return GetAll().OrderBy(BLL.Core.Comparers.DefaultOrderer.DisplayOrderOrderer<FieldCategory>());
        }

        public FieldCategory GetByName(string name)
        {
            // Returns the first cached item whose Is(name) is true, or null.
            return GetAll().FirstOrDefault(f => f.Is(name));
        }

        public bool Exists(string label, long? currentId)
        {
            // True when an item with a different Id has an InternalName or label equal to the
            // text, ignoring case. Passing the edited item's Id excludes that item; with null,
            // every item with an Id counts.
            return GetAll().Any(r => (String.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase)
                                      || String.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)
                                        ) && r.Id != currentId);
        }

        public int GetMaxDisplayOrder()
        {
            // Items without a DisplayOrder are ignored. For example, orders {3, null, 7} give 7,
            // and when no item has an order the result is 0.
            var fieldCategories = GetAll().Where(fc => fc.DisplayOrder != null).ToList();
            if (!fieldCategories.Any())
                return 0;
            return fieldCategories.Max(fc => fc.DisplayOrder).Value;
        }
    }
}
