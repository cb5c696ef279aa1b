/*
 * Serves licence keys from one cache collection, indexed by each key's Id, and fills that
 * collection from the repository through a loader delegate and the DAL-to-BLL mapper. Lookups by
 * module or by key string scan the collection returned by GetAll and never query the repository
 * directly. Saves validate the object, write it through the repository, copy the stored KeyId back
 * and then cache the object under that id. Deletes remove the row, drop the cache entry and reset
 * the object's Id to null.
 */
using NLog;
using CalreVik.BLL.Core.Entities.Licence;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Repository;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Licences;
using CalreVik.DAL.Model;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Licences
{
    public class LicenceKeyService : ILicenceKeyService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Name of the single cache collection this service reads and writes; every cache call here
        /// uses it so reads and writes hit the same entries.
        /// </summary>
        private const string CacheableItemKey = "LicenceKeysCollectionKey";

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly LicenceKeysRecordDALToBLLMapper _mapper;
        private readonly ILicenceKeysRecordRepository _repository;

        public LicenceKeyService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            ILicenceKeysRecordRepository repository,
            LicenceKeysRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<LicenceKey> GetAll()
        {
            // The repository load is passed as a delegate along with the mapper, with Id as the
            // index key.
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper,
                e => e.Id);
        }

        public LicenceKey GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // When forceReload is set and the collection is already cached, this one row is
            // re-read and written over its cached copy before the lookup. If the repository has no
            // such row, the cached entry stays as it was.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var dalObject = _repository.GetById(id);
                if (dalObject != null)
                {
                    var bllObject = _mapper.Map(dalObject);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
                }
            }

            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper,
                e => e.Id, id, allowNonExisting);
        }

        /// <summary>
        /// Gets the licence key of a module.
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public LicenceKey GetByModuleId(long moduleId)
        {
            // The first match in enumeration order wins if several keys share a module; null when
            // none match.
            return GetAll().FirstOrDefault(l => l.ModuleId == moduleId);
        }

        /// <summary>
        /// Clears objects from the cache.
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <inheritdoc />
        public void Save(LicenceKey licenceKey)
        {
            Logger.Trace("Attempts to save LicenceKey with id " + licenceKey.Id);
            // Errors are collected first, so the exception reports every anomaly at once and
            // nothing is written.
            var anomalies = ValidateBeforeSave(licenceKey).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(licenceKey.PrintableIdentifier, "The object can't be saved with its current values",
                                                    anomalies);
            }

            var result = _mapper.ReverseMap(licenceKey);
            _repository.Save(result);
            // The id is copied back before caching, so a new key with Id null is cached under the
            // repository's id.
            licenceKey.Id = result.KeyId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, licenceKey.Id, licenceKey);
        }

        /// <inheritdoc />
        public void SaveList(IList<LicenceKey> licenceKeys)
        {
            // Every item is validated before any write, so one invalid item stops the whole list.
            foreach (var licenceKey in licenceKeys)
            {
                var anomalies = ValidateBeforeSave(licenceKey).ToList();
                if (anomalies.Any())
                {
                    throw new DataValidationException(licenceKey.PrintableIdentifier, "The object can't be saved with its current values",
                                                    anomalies);
                }
            }

            var targets = _mapper.ReverseMapList(licenceKeys);
            _repository.SaveList(targets);

            // Results are paired with inputs by position, which relies on ReverseMapList keeping
            // one DAL object per input in the same order. These checks run after the repository
            // save, so when one fails, the earlier items already carry their ids and are cached.
            // Example: an input with Id 5 whose KeyId is 7 throws, while an input with Id null
            // takes 7.
            for (var i = 0; i < targets.Count; i++)
            {
                var dbObj = licenceKeys[i];
                var entityDal = targets[i];
                if (entityDal == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullableInput,
                                            "Null object returned from DAL after Save");
                }
                if (entityDal.KeyId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullableInput,
                                            "Null id or default value id returned from DAL after Save");
                }
                if (dbObj.Id != null && dbObj.Id != entityDal.KeyId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullableInput,
                                                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                dbObj.Id = entityDal.KeyId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, dbObj.Id, dbObj);
            }
        }

        /// <inheritdoc />
        public IEnumerable<IEntityModelError> ValidateBeforeSave(LicenceKey licenceKey)
        {
            return licenceKey.Validate(_modelAnomalyFactory);
        }

        /// <inheritdoc />
        public void DeletePhysical(LicenceKey licenceKey)
        {
            Logger.Trace("Attempts to delete LicenceKey with id " + licenceKey?.Id);
            if (licenceKey == null)
            {
                throw new ArgumentNullException(nameof(licenceKey));
            }
            
            if (licenceKey.Id == null)
            {
                throw new ArgumentException("Unable to delete LicenceKey object with primary key = null");
            }
            // The row is re-read and that instance deleted, so a missing row throws ObjectNotFound
            // before the cache is touched.
            var target = _repository.GetById(licenceKey.Id.Value);
            if (target == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound, "The DAL object LicenceKey with Id " + licenceKey.Id + " does not exist");
            }
            _repository.Delete(target);
            _cacheService.RemoveItem<long?, LicenceKey>(CacheableItemKey, licenceKey.Id);
            licenceKey.Id = null;
        }

        /// <inheritdoc />
        public void DeletePhysical(long licenceKeyId)
        {
            // A stub with only the id lets deletion by id reuse the existence check, cache removal
            // and logging.
            var licenceKey = new LicenceKey { Id = licenceKeyId };
            DeletePhysical(licenceKey);
        }

        /// <inheritdoc />
        public void DeleteListPhysical(IList<LicenceKey> licenceKeys)
        {
            if (licenceKeys == null)
            {
                throw new ArgumentNullException("licenceKeys");
            }
            // This check runs before the empty check, so an empty list passes it and returns
            // without logging.
            if (licenceKeys.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete LicenceKey object with primary key = null");
            }
            if (!licenceKeys.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + licenceKeys.Count + " licenceKeys");
            // Unlike the single delete, no existence check is made; mapped copies go straight to
            // the repository.
            var targets = _mapper.ReverseMapList(licenceKeys);
            _repository.DeleteList(targets);
            foreach (var licenceKey in licenceKeys)
            {
                _cacheService.RemoveItem<long?, LicenceKey>(CacheableItemKey, licenceKey.Id);
                licenceKey.Id = null;
            }
        }

        public LicenceKey GetByKey(string licenseKey)
        {
            // Ordinal comparison is an exact, case-sensitive match: "AB12" does not find "ab12".
            return GetAll().FirstOrDefault(l => l.Key.Equals(licenseKey, StringComparison.Ordinal));
        }
    }
}
