/*
 * Serves synonyms from one cached collection, indexed by id, that is filled from the repository on
 * first use and kept in step by every save and delete. Reads go through GetAll, and the name,
 * ordering and existence queries filter that list in memory, so they see cache contents, not fresh
 * database rows. Saves validate first, then write through the repository, copy the database id
 * back onto the business object and put it into the cache. Deletes remove the row, drop the cache
 * entry and set the object's Id to null.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.AISearch
{
    public class SynonymService :  ISynonymService
    {
        #region dependency injection services 

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly SynonymsRecordDALToBLLMapper _mapper;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly ISynonymsRecordRepository _repository;
        #endregion
        #region identity
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion
        #region constructors

        public SynonymService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            ISynonymsRecordRepository repository,
            SynonymsRecordDALToBLLMapper mapper,
            IEntityTranslationProvider entityTranslationProvider)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _entityTranslationProvider = entityTranslationProvider;
            _modelAnomalyFactory = modelAnomalyFactory;
        }
        #endregion 
        #region methods

        #region implementation of IDataReadService

        /// <summary>
        /// Every read, save and delete uses this one cache key, so changing it here moves all of
        /// them to a new collection together.
        /// </summary>
        private const string CacheableItemKey = "SynonymsCollectionKey";

        public IEnumerable<Synonym> GetAll()
        {
            // On a cache miss the whole repository table is loaded, mapped and indexed by Id;
            // later calls reuse that collection.
            return _cacheService.GetEnumerable(
                        itemCollectionKey: CacheableItemKey,
                        loadDataMethod: () => _repository.GetAll(),
                        itemMapper: _mapper,
                        keySelector: e => e.Id);
        }

        public IEnumerable<Synonym> GetAllNonDeleted(bool includeNotApplicable = false)
        {
            // Soft-deleted rows (DeleteTime set) are always left out; rows with Applied false are
            // kept only when includeNotApplicable is true.
            return GetAll().Where(s => !s.DeleteTime.HasValue && (includeNotApplicable || s.Applied));
        }

        public Synonym GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload refreshes only the one row, and only when the collection is already
            // cached; otherwise GetItem below loads everything anyway. If the row is gone from the
            // database, the old cached entry is kept.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var dataItem = _repository.GetById(id);
                if(dataItem != null)
                {
                    var entityItem = _mapper.Map(dataItem);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, entityItem.Id, entityItem);
                }
            }
            return _cacheService.GetItem(
                    itemCollectionKey: CacheableItemKey,
                    loadDataMethod: () => _repository.GetAll(),
                    itemMapper: _mapper,
                    keySelector: e => e.Id,
                    key: id,
                    allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        #endregion
        #region implementation of IDataSaveService


        /// <summary>
        /// Save object
        /// </summary>
        /// <param name="synonym">The synonym.</param>
        public void Save(Synonym synonym)
        {
            Logger.Trace("Attempts to save Synonym with id " + synonym.Id);

            // All errors are collected before throwing, so the exception reports every failed rule
            // at once.
            var modelErrors = ValidateBeforeSave(synonym).ToList();
            if(modelErrors.Any())
            {
                throw new DataValidationException(synonym.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
            }
            var dalRecord = _mapper.ReverseMap(synonym);
            _repository.Save(dalRecord);
            // The database assigns the id for new rows, so the cache entry must be added under the
            // id read back here.
            synonym.Id = dalRecord.SynonymId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, synonym.Id, synonym);

        }

        /// <summary>
        /// Saves list of business synonyms
        /// </summary>
        /// <param name="synonyms"></param>
        public void SaveList(IList<Synonym> synonyms)
        {
            // Every item is validated before anything is written, so one invalid synonym stops the
            // whole list from being saved.
            foreach (var synonym in synonyms)
            {
                var modelErrors = ValidateBeforeSave(synonym).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(synonym.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
                }
            }

            var records = _mapper.ReverseMapList(synonyms);
            _repository.SaveList(records);

            // The saved records are paired with the synonyms by index, which relies on
            // ReverseMapList returning one record per synonym in the same order.
            for (int i = 0; i < records.Count; i++)
            {
                var bussEntity = synonyms[i];
                var dalRecord = records[i];
                if (dalRecord == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ApplicationError,
                        "Null object returned from DAL after Save");
                }

                // A zero id means the database assigned no key, and caching the item under it
                // would break lookups by id.
                if (dalRecord.SynonymId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ApplicationError,
                        "Null id or default value id returned from DAL after Save");
                }

                // A synonym that already had an id must get the same one back; new ones (Id null)
                // take whatever the database assigned.
                if (bussEntity.Id != null && bussEntity.Id != dalRecord.SynonymId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ApplicationError,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                bussEntity.Id = dalRecord.SynonymId;
                    
                _cacheService.AddOrUpdateItem(CacheableItemKey, bussEntity.Id, bussEntity);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(Synonym synonym)
        {
            return synonym.Validate(_modelAnomalyFactory);
        }
        #endregion

        #region implementation of IDataDeleteService

        /// <summary>
        /// Delete object
        /// </summary>
        /// <param name="synonym">The synonym.</param>
        public void DeletePhysical(Synonym synonym)
        {
            // The null-conditional keeps logging from throwing before the explicit null check
            // below.
            Logger.Trace("Attempts to delete Synonym with id " + synonym?.Id);
            if (synonym == null)
            {
                throw new ArgumentNullException("synonym");
            }

            if (synonym.Id == null)
            {
                throw new ArgumentException("Unable to delete Synonym object with primary key = null");
            }

            // Loading the row first turns a delete of a missing id into an EntityNotFound error
            // instead of passing it to the repository.
            var dalSynonym = _repository.GetById(synonym.Id.Value);
            if (dalSynonym == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFound, "The DAL object Synonym with Id " + synonym.Id + " does not exist");
            }

            _repository.Delete(dalSynonym);
            _cacheService.RemoveItem<long?, Synonym>(CacheableItemKey, synonym.Id);
            // Clearing the Id marks the object as unsaved, so a later Save would insert it again.
            synonym.Id = null;

        }

        /// <summary>
        /// Hard delete
        /// </summary>
        /// <param name="synonymId">The synonym id.</param>
        public void DeletePhysical(long synonymId)
        {
            // A bare synonym with only its Id set is enough, because the overload below needs only
            // the Id.
            var synonym = new Synonym(_entityTranslationProvider){Id = synonymId};
            DeletePhysical(synonym);
        }

        /// <summary>
        /// Hard delete for list
        /// </summary>
        /// <param name="synonyms">The synonyms.</param>
        public void DeleteListPhysical(IList<Synonym> synonyms)
        {
            if (synonyms == null)
            {
                throw new ArgumentNullException("synonyms");
            }

            // This check comes before the empty-list return, so a null id fails even though an
            // empty list does nothing. Unlike the single delete, rows are not checked for
            // existence first.
            if (synonyms.Any(e => e.Id == null))
            {
                throw new ArgumentException("Unable to delete Synonym object with primary key = null");
            }

            if (!synonyms.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + synonyms.Count + " synonyms");

            var records = _mapper.ReverseMapList(synonyms);
            _repository.DeleteList(records);

            foreach (var s in synonyms)
            {
                _cacheService.RemoveItem<long?, Synonym>(CacheableItemKey, s.Id);
                s.Id = null;

            }
        }

        public Synonym? GetByName(string name)
        {
            return GetAll().FirstOrDefault(d => d.Is(name));
        }

        public IEnumerable<Synonym> GetAllOrdered()
        {
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<Synonym>());
        }

        public bool Exists(string label, long? currentId)
        {
            // Label matching ignores case and includes non-applied synonyms; the synonym whose id
            // equals currentId is skipped so it does not clash with itself. For a new synonym pass
            // null, so that every match with an id counts.
            return GetAllNonDeleted(true).Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
        }

        #endregion

        #endregion
    }
}
