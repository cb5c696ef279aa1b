using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace CalreVik.BLL.Core.Services.Help
{
    using Help = CalreVik.BLL.Core.Entities.Help.Help;

    public class HelpService : IHelpService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly HelpRecordDALToBLLMapper _mapper;
        private readonly IHelpRecordRepository _repository;
        /// <summary>
        /// All helps share this one cache collection, indexed by Id.
        /// </summary>
        private const string CacheableItemKey = "HelpsCollectionKey";
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public HelpService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IHelpRecordRepository repository, HelpRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// Retrieves all data for the element represented by Help
        /// </summary>
        public IEnumerable<Help> GetAll()
        {
            return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(),
                _mapper, (e) => e.Id);
        }

        /// <summary>
        /// Retrieves the data for the element represented by Help with the specified
        /// identifier
        /// </summary>
        /// <param name="id">The identifier of the Help</param>
        /// <param name="allowNonExisting">Determines what to do if DAL.Help is null: if true returns null else throws an exception</param>
        /// <param name="forceReload">If true the item will 
        /// be reloaded from database</param>
        public Help GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // First, reload this specific item from database to keep cache feeded with latest version of item
            if (forceReload)
            {
                // The item is only reloaded when the collection is already cached; otherwise
                // GetItem below loads the whole list fresh from the repository anyway.
                if (_cacheService.ContainsItemCollection(CacheableItemKey))
                {
                    HelpRecord daLitem = _repository.GetById(id);
                    // A record that no longer exists is not removed from the cache here; GetItem
                    // then decides from what is cached and allowNonExisting.
                    if (daLitem != null)
                    {
                        Help biLitem = _mapper.Map(daLitem);
                        _cacheService.AddOrUpdateItem(CacheableItemKey, biLitem.Id, biLitem);
                    }
                }
            }

            return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(),
                _mapper, (e) => e.Id, id, allowNonExisting);
        }

        /// <summary>
        /// Clears the cache table Help
        /// </summary>
        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        /// <summary>
        /// Saves or updates the current item in database
        /// </summary>
        public void Save(Help help)
        {
            Logger.Trace("Attempts to save Help with id " + help.Id);

            List<IEntityModelError> validationResult = ValidateBeforeSave(help).ToList();
            if (validationResult.Any())
            {
                throw new DataValidationException(help.PrintableIdentifier, "The object can't be saved with its current values", validationResult);
            }

            // The id is read back from the saved record because a new help has a null id until the
            // repository assigns one, and the cache is keyed by that id.
            HelpRecord record = _mapper.ReverseMap(help);
            _repository.Save(record);
            help.Id = record.HelpId;
            // The cache is only updated after the repository save returns, so a failed save leaves
            // the cached copy unchanged.
            _cacheService.AddOrUpdateItem(CacheableItemKey, help.Id, help);
        }

        /// <summary>
        /// Saves or updates a list of helps in database
        /// </summary>
        /// <param name="helps">The list containing helps that need to be saved or updated</param>
        public void SaveList(IList<Help> helps)
        {
            // Validation of all items before saving
            foreach (Help help in helps)
            {
                List<IEntityModelError> validationResult = ValidateBeforeSave(help).ToList();
                if (validationResult.Any())
                {
                    throw new DataValidationException(help.PrintableIdentifier, "The object can't be saved with its current values", validationResult);
                }
            }

            List<HelpRecord> records = _mapper.ReverseMapList(helps);
            _repository.SaveList(records);

            // Because the records ids may be reassigned, we need to reassign all BLL helps too
            for (int i = 0; i < records.Count; i++)
            {
                Help help = helps[i];
                HelpRecord record = records[i];

                if (record == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXPECTED, "Null object returned from DAL after Save");

                // An id of zero after saving means the repository did not assign a key, and
                // caching the item under it would give a wrong entry.
                if (record.HelpId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXPECTED, "Null id or default value id returned from DAL after Save");

                // A help that already had an id must come back from the repository with that same
                // id; only items with a null id may receive a new one. Any other difference means
                // the two lists no longer line up by position.
                if (help.Id != null && help.Id != record.HelpId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNEXPECTED, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

                help.Id = record.HelpId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, help.Id, help);
            }
        }

        /// <summary>
        /// Validate model validations before executing business rules saves
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(Help help)
        {
            return help.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Deletes the Help object and associated collections from the database
        /// </summary>
        /// <param name="help">The Help that needs to be deleted.</param>
        public void DeletePhysical(Help help)
        {
            Logger.Trace("Attempts to delete Help with id " + help?.Id);

            if (help == null)
                throw new ArgumentNullException(nameof(help));
            if (help.Id == null)
                throw new ArgumentException("Unable to delete Help object with primary key = null");

            // Loading the record first makes a missing row raise NONEXISTING_OBJECT_TO_DELETE
            // instead of reaching the repository delete.
            HelpRecord record = _repository.GetById(help.Id.Value);

            if (record == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NONEXISTING_OBJECT_TO_DELETE, "The DAL object Help with Id " + help.Id + " does not exist");

            _repository.Delete(record);
            // The cache entry is removed only after the database delete, and the id is then
            // cleared so the object can no longer be taken for a stored row.
            _cacheService.RemoveItem<long?, Help>(CacheableItemKey, help.Id);
            help.Id = null;
        }

        /// <summary>
        /// Deletes the Help objects and associated collections from the database
        /// </summary>
        /// <param name="helps">The list containing the helps that need to be deleted</param>
        public void DeleteListPhysical(IList<Help> helps)
        {
            if (helps == null)
                throw new ArgumentNullException(nameof(helps));
            // The null-id check runs before the empty check, and an empty list returns without
            // logging or calling the repository.
            if (helps.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete Help object with primary key = null");
            if (!helps.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + helps.Count + " helps");

            // Only id matters in this case
            // Set ids on a dto list, then handover the job to repository deletion
            List<HelpRecord> records = _mapper.ReverseMapList(helps);
            _repository.DeleteList(records);

            // Removing BLL helps from cache
            foreach (Help help in helps)
            {
                _cacheService.RemoveItem<long?, Help>(CacheableItemKey, help.Id);
                help.Id = null;
            }
        }

        /// <summary>
        /// This searches the cached list, so it loads the list on first use. All three labels must
        /// match exactly, and a null label only matches a null value. It returns null when nothing
        /// matches and the first match when there are several.
        /// </summary>
        public Help GetByRouteLabels(string controllerLabel, string actionLabel, string areaLabel)
        {
            return GetAll().FirstOrDefault(h => h.Action == actionLabel && h.Controller == controllerLabel && h.Area == areaLabel);
        }
    }
}
