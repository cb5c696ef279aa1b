/*
 * Keeps application feature categories in one cached collection, indexed by Id under a single
 * cache key, and keeps that cache in step with the repository on every write. On first access the
 * cache service loads all records through the repository and turns them into business objects with
 * the mapper. All reads (GetAll, GetById, GetByName, Exists and the grouped getters) go through
 * that cache. Saves validate first, write through the repository, copy the database-assigned id
 * back onto the object and update its cache entry. Deletes remove the database row, then the cache
 * entry, and reset the object's Id to null.
 */
using System;
using System.Collections.Generic;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Mapping.DALToBLL.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Comparers;
using CalreVik.Framework.Cache;
using System.Linq;
using NLog;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.Model;

namespace CalreVik.BLL.Core.Services.Features
{
    public class ApplicationFeatureCategoryService : IApplicationFeatureCategoryService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly ApplicationFeatureCategoriesRecordDALToBLLMapper _mapper;
        private readonly IApplicationFeatureCategoriesRepository _repository;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every method shares this key, so ClearCache empties the collection they all read, and
        /// the next read reloads it from the repository.
        /// </summary>
        private const string CacheableItemKey = "ApplicationFeatureCategorysCollectionKey";
        public ApplicationFeatureCategoryService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IApplicationFeatureCategoriesRepository repository,
            ApplicationFeatureCategoriesRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<ApplicationFeatureCategory> GetAll()
        {
            // The type arguments are the record type, the business type and the long? key type.
            // The loader lambda, the mapper and the Id selector are all handed to the cache
            // service, which uses them to build and index the collection.
            return _cacheService.GetEnumerable
                    <
                        ApplicationFeatureCategoriesRecord,
                        ApplicationFeatureCategory,
                        long?
                    >(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public ApplicationFeatureCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // forceReload refreshes a single entry, and only when the collection is already
            // cached. Otherwise GetItem below loads the whole collection anyway. If the record is
            // no longer in the database, the cached entry is left untouched.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var record = _repository.GetById(id);
                if (record != null)
                {
                    var applicationFeatureCategorysBll = _mapper.Map(record);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, applicationFeatureCategorysBll.Id, applicationFeatureCategorysBll);
                }
            }

            // Uses the same loader, mapper and key selector as GetAll, so the lookup works whether
            // or not the collection was cached yet. allowNonExisting is passed through unchanged.
            return _cacheService.GetItem(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(ApplicationFeatureCategory applicationFeatureCategory)
        {
            Logger.Trace("Attempts to save ApplicationFeatureCategory with id " + applicationFeatureCategory.Id.ToString());

            // ToList runs validation once and gathers every error, so the exception reports all
            // problems together rather than only the first.
            var errors = ValidateBeforeSave(applicationFeatureCategory).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(applicationFeatureCategory.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    errors);
            }

            var dalObject = _mapper.ReverseMap(applicationFeatureCategory);
            _repository.Save(dalObject);

            // The repository sets ApplicationFeatureCategoryId during Save. For example, a new
            // object with Id null saved as row 42 gets Id 42 here and is then cached under key 42.
            applicationFeatureCategory.Id = dalObject.ApplicationFeatureCategoryId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, applicationFeatureCategory.Id, applicationFeatureCategory);
        }

        public void SaveList(IList<ApplicationFeatureCategory> applicationFeatureCategorys)
        {
            // Every item is validated before anything is written. One invalid item throws and
            // leaves the whole list unsaved.
            foreach (var bllObject in applicationFeatureCategorys)
            {
                var errors = ValidateBeforeSave(bllObject).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(bllObject.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        errors);
                }
            }

            var recordList = _mapper.ReverseMapList(applicationFeatureCategorys);
            _repository.SaveList(recordList);

            // Items are paired by position, which relies on ReverseMapList and SaveList keeping
            // the input order. Items handled before a failing index keep their new ids and cache
            // entries.
            for (int index = 0; index < recordList.Count; index++)
            {
                var bllObject = applicationFeatureCategorys[index];
                var dalObject = recordList[index];

                if (dalObject == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveToDatabaseFailed, "Null object returned from DAL after Save");
                }

                // A zero id means the database did not assign a key to this record.
                if (dalObject.ApplicationFeatureCategoryId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveToDatabaseFailed, "Null id or default value id returned from DAL after Save");
                }

                // An item that already had an Id must get the same id back. A new item with a null
                // Id accepts whatever id the database assigned.
                if (bllObject.Id.HasValue && bllObject.Id != dalObject.ApplicationFeatureCategoryId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.SaveToDatabaseFailed,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                bllObject.Id = dalObject.ApplicationFeatureCategoryId;

                _cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
            }

        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(ApplicationFeatureCategory applicationFeatureCategory)
        {
            return applicationFeatureCategory.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(ApplicationFeatureCategory applicationFeatureCategory)
        {
            Logger.Trace("Attempts to delete ApplicationFeatureCategory with id " + applicationFeatureCategory.Id.ToString());

            if (applicationFeatureCategory == null)
            {
                throw new ArgumentNullException("applicationFeatureCategory");
            }

            // The row is looked up by primary key, so an object that was never saved cannot be
            // deleted.
            if (!applicationFeatureCategory.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete ApplicationFeatureCategory object with primary key = null");
            }

            // The record is read again from the repository instead of being mapped back from the
            // business object, so a missing row is reported as DeleteFromDatabaseFailed.
            var dalObject = _repository.GetById(applicationFeatureCategory.Id.Value);

            if (dalObject == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DeleteFromDatabaseFailed,
                     "The DAL object ApplicationFeatureCategory with Id " + applicationFeatureCategory.Id.ToString() + " does not exist");
            }

            _repository.Delete(dalObject);

            // remove my own reference from the cache
            _cacheService.RemoveItem<long?, ApplicationFeatureCategory>(CacheableItemKey, applicationFeatureCategory.Id);
            // A null Id marks the object as no longer persisted. Passing it here a second time
            // fails the HasValue check.
            applicationFeatureCategory.Id = null;
        }
        public void DeletePhysical(long applicationFeatureCategoryId)
        {
            // Only the Id is needed, because the other overload loads the actual record from the
            // repository by that key.
            var objectToDelete = new ApplicationFeatureCategory { Id = applicationFeatureCategoryId };
            this.DeletePhysical(objectToDelete);
        }

        public void DeleteListPhysical(IList<ApplicationFeatureCategory> applicationFeatureCategories)
        {
            if (applicationFeatureCategories == null)
            {
                throw new ArgumentNullException("applicationFeatureCategories");
            }

            // One item with a null Id rejects the whole list before anything is deleted.
            if (applicationFeatureCategories.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete ApplicationFeatureCategory object with primary key = null");
            }

            // An empty list returns here without touching the repository or the cache.
            if (!applicationFeatureCategories.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + applicationFeatureCategories.Count.ToString() + " applicationFeatureCategorys");

            // Unlike the single delete, the records are built from the business objects and are
            // not read back from the repository first.
            var dalObjectList = _mapper.ReverseMapList(applicationFeatureCategories);

            _repository.DeleteList(dalObjectList);

            // remove my own reference from the cache
            foreach (var item in applicationFeatureCategories)
            {
                _cacheService.RemoveItem<long?, ApplicationFeatureCategory>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }

        public IEnumerable<ApplicationFeatureCategory> GetAdministrationFeatures()
        {
            // Names must match exactly and are case-sensitive. The filter keeps the display order
            // from GetAllOrdered, and categories with any other name are left out.
            return GetAllOrdered().Where(a =>
                                            a.InternalName == "Administration_Customization"
                                            || a.InternalName == "Administration_Parameter"
                                            || a.InternalName == "Administration_Security"
                                            || a.InternalName == "Administration_Information"
                                            || a.InternalName == "Administration_Statistic"
                                            || a.InternalName == "Administration_Advanced"
                                           );
        }

        public IEnumerable<ApplicationFeatureCategory> GetImportFeatures()
        {
            return GetAllOrdered().Where(a =>
                                            a.InternalName == "Import_BDD"
                                            || a.InternalName == "Import_ETL"
                                            || a.InternalName == "Import_Datavizualisation"
                                            || a.InternalName == "Import_CSV"
                                            || a.InternalName == "Import_Connection"
                                           );
        }

        public IEnumerable<ApplicationFeatureCategory> GetOrganizationFeatures()
        {
            return GetAllOrdered().Where(a =>
                                            a.InternalName == "Management_General"
                                           );
        }

        public IEnumerable<ApplicationFeatureCategory> GetModuleFeatures()
        {
            return GetAllOrdered().Where(a =>
                                            a.InternalName == "Features_Access"
                                            || a.InternalName == "Features_Access_Tags"
                                            || a.InternalName == "Features_Access_Tasks"
                                            || a.InternalName == "Features_Access_Comments"
                                            || a.InternalName == "Features_Access_ImpactAnalysis"
                                           );
        }

        public IEnumerable<ApplicationFeatureCategory> GetDocumentationFeatures()
        {
            return GetAllOrdered().Where(af =>
                                                af.InternalName == "Documentation"
                                           );
        }

        public ApplicationFeatureCategory GetByName(string elementName)
        {
            var elements = this.GetAll();

            // Matches either the internal name or the label, case-sensitively, and returns the
            // first hit in cache order, or null if there is none.
            return elements
                .FirstOrDefault(c => c.InternalName == elementName || c.GetLabel() == elementName);
        }

        public IEnumerable<ApplicationFeatureCategory> GetAllOrdered()
        {
            var data = this.GetAll();
            // OrderBy with a single argument takes the orderer as the key selector. The sort is
            // deferred until the result is enumerated.
            data = data.OrderBy(DefaultOrderer.DisplayOrderOrderer<ApplicationFeatureCategory>());
            return data;
        }

        public bool Exists(string label, long? currentId)
        {
            // Comparison ignores case and skips the record whose Id equals currentId, so an item
            // being edited does not clash with its own name. For example, with label "import_csv"
            // and currentId 5, a record 5 named "Import_CSV" gives false unless another record
            // also matches. With currentId null, any saved match counts.
            return this.GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase)
                                                       || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
                                                      && r.Id != currentId);
        }
    }
}
