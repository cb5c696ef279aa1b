/*
 * Reads and writes user settings, keeping them in an indexed cache stored under one key. Reads go
 * through the cache service, which is handed a loader for all repository records, the mapper and
 * the Id key selector. Writes validate first, then map to DAL records, persist them, copy the DAL
 * ids back onto the BLL objects and update the cache entries. Deletes remove the rows from the
 * repository, then from the cache, and clear the BLL ids. ModifySettingsForUser compares a user's
 * stored settings with a new collection, saves the new and updated ones through SaveList, and
 * deletes the removed ones through DeleteListPhysical.
 */
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Collections.Settings;
using CalreVik.BLL.Core.Comparers.Settings;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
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
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.ModelValidation;

namespace CalreVik.BLL.Core.Services.Users
{
    /// <summary>
    /// Service for UserSettings
    /// </summary>
    public class UserSettingService : Abstractions.Settings.IUserSettingService
    {

        #region properties

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly UserSettingsRecordDALToBLLMapper _mapper;
        private readonly IUserSettingsRecordRepository _repository;

        /// <summary>
        /// Every read, write and ClearCache call uses this one key, so they all act on the same
        /// cached collection.
        /// </summary>
        private const string CacheableItemKey = "UserSettingsCollectionKey";

        #endregion
        #region constructors

        /// <summary>
        /// Base constructor
        /// </summary>
        public UserSettingService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
            IUserSettingsRecordRepository repository, UserSettingsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #endregion
        #region read operations

        /// <summary>
        /// Retrieve all UserSettings
        /// </summary>
        /// <returns>List of UserSettings</returns>
        public IEnumerable<UserSetting> GetAll()
        {
            // The repository is reached only through the lambda, so whether GetAll queries the
            // database depends on the cache service. The mapper and the Id selector tell the cache
            // how to turn records into indexed UserSetting items.
            var itemList = _cacheService.GetEnumerable<UserSettingsRecord, UserSetting, long?>(
                 CacheableItemKey,
                 () => { return _repository.GetAll(); },
                 _mapper,
                 e => e.Id
                 );
            return itemList;
        }

        /// <summary>
        /// Retrieve a single UserSettings depending on its id
        /// </summary>
        /// <param name="id">UserSettings id</param>
        /// <param name="allowNonExisting">Throws TechnicalExceptionException if false and the id was not found</param>
        /// <returns>The UserSetting</returns>
        public UserSetting GetById(long id, bool allowNonExisting = false)
        {
            // Looks the id up in the same cached collection as GetAll. allowNonExisting defaults
            // to false here and is passed on unchanged, so the cache service decides what happens
            // when the id is missing.
            var itemList = _cacheService.GetItem<UserSettingsRecord, UserSetting, long?>(
                 CacheableItemKey,
                 () => { return _repository.GetAll(); },
                 _mapper,
                 e => e.Id,
                 id,
                 allowNonExisting);

            return itemList;
        }

        #endregion
        #region cache operations

        /// <summary>
        /// Empties the cache for the items managed by the service
        /// </summary>
        public void ClearCache()
        {
            // Only the collection under this service's key is cleaned up.
            _cacheService.Cleanup(CacheableItemKey);
        }

        #endregion
        #region insert/updates operations

        /// <summary>
        /// Save a UserSettings
        /// </summary>
        /// <param name="userSetting">UserSettings to save</param>
        public void Save(UserSetting userSetting)
        {
            Logger.Trace("Attempts to save UserSetting with id " + userSetting.Id);
            //validates the object before trying to insert it
            var anomalies = ValidateBeforeSave(userSetting).ToList();
            // The anomalies are materialised once with ToList, so Any and the exception see the
            // same list. Any anomaly stops the method before the mapper or the repository is
            // touched.
            if (anomalies.Any())
            {
                throw new DataValidationException(userSetting.PrintableIdentifier,
                    "The object can't be saved with its current values", anomalies);
            }
            //map to DAL object
            var record = _mapper.ReverseMap(userSetting);

            //save after
            _repository.Save(record);
            //assigns result of the transaction to the BLL object
            userSetting.Id = record.UserSettingId;

            // update cache
            _cacheService.AddOrUpdateItem(CacheableItemKey, userSetting.Id, userSetting);
        }

        /// <summary>
        ///     Save a list of UserSetting
        /// </summary>
        /// <param name="userSettings">List of UserSetting to be saved</param>
        public void SaveList(IList<UserSetting> userSettings)
        {
            //validates the objects before trying to insert it
            foreach (var userSetting in userSettings)
            {
                // Every item is validated before any is mapped, so a single invalid item rejects
                // the whole batch and nothing is written.
                var anomalies = ValidateBeforeSave(userSetting).ToList();
                if (anomalies.Any())
                    throw new DataValidationException(userSetting.PrintableIdentifier,
                        "The object can't be saved with its current values", anomalies);
            }

            //map to DAL object
            var records = _mapper.ReverseMapList(userSettings);

            //save after
            _repository.SaveList(records);

            // DAL records and BLL items are paired by index, so the mapper must keep the order and
            // count of the input list. The loop length comes from records.Count.
            for (var i = 0; i < records.Count; i++)
            {
                if (records[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullResult,
                        "Null object returned from DAL after Save");
                }
                // A DAL id of 0 counts as never assigned.
                if (records[i].UserSettingId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullResult,
                        "Null id or default value id returned from DAL after Save");
                }

                // An item that already had an id must get the same id back, while a new item (null
                // Id) takes whatever the DAL assigned. Example: Id 12 against record id 15 throws,
                // and null against 15 becomes 15. A throw here comes after the repository save,
                // and items before the failing index already hold their new ids and cache entries.
                if (userSettings[i].Id.HasValue && userSettings[i].Id != records[i].UserSettingId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullResult,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                //assigns result of the transaction to the BLL object
                userSettings[i].Id = records[i].UserSettingId;

                // update cache
                _cacheService.AddOrUpdateItem(CacheableItemKey, userSettings[i].Id, userSettings[i]);
            }


        }

        /// <summary>
        /// Validates an entity to be saved
        /// </summary>
        /// <param name="userSetting">UserSetting to save</param>
        /// <returns>List of anomalies</returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(UserSetting userSetting)
        {
            return userSetting.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Deletes an entity from the database
        /// </summary>
        /// <param name="userSetting">The entity to delete</param>
        public void DeletePhysical(UserSetting userSetting)
        {
            // The null-conditional lets the trace line run before the null check below, without
            // throwing.
            Logger.Trace("Attempts to delete UserSetting with id " + userSetting?.Id);
            if (userSetting == null)
                throw new ArgumentNullException(nameof(userSetting));
            if (!userSetting.Id.HasValue)
                throw new ArgumentException("Unable to delete UserSetting object with primary key = null");

            // The record is reloaded from the repository instead of mapped from the BLL object, so
            // a stale id fails with RequestedItemNotFound before any delete is attempted.
            var record = _repository.GetById(userSetting.Id.Value);
            if (record == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.RequestedItemNotFound,
                    "The DAL object UserSetting with Id " + userSetting.Id + " does not exist");

            _repository.Delete(record);

            // clean up cache
            _cacheService.RemoveItem<long?, UserSetting>(CacheableItemKey, userSetting.Id);
            // The id is cleared once the row and cache entry are gone, so a second DeletePhysical
            // on the same object throws ArgumentException.
            userSetting.Id = null;
        }

        /// <summary>
        /// Deletes list of entities from the database
        /// </summary>
        /// <param name="userSettings">List of entities to delete</param>
        public void DeleteListPhysical(IList<UserSetting> userSettings)
        {

            if (userSettings == null)
                throw new ArgumentNullException(nameof(userSettings));

            // The null-id check runs before the empty check. An empty list passes it and returns
            // on the next line, with no log entry and no repository call.
            if (userSettings.Any(e => !e.Id.HasValue))
                throw new ArgumentException("Unable to delete UserSetting object with primary key = null");

            if (!userSettings.Any()) return;

            Logger.Trace("Attempts to delete a list of " + userSettings.Count + " userSettings");

            // Unlike DeletePhysical, the records are mapped from the BLL items rather than
            // reloaded, so there is no existence check before DeleteList.
            var list = _mapper.ReverseMapList(userSettings);
            _repository.DeleteList(list);

            foreach (var item in userSettings)
            {
                // clean up cache
                _cacheService.RemoveItem<long?, UserSetting>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }

        #endregion
        #region custom queries operations

        /// <summary>
        /// Stamps userId on every incoming setting so the comparison and the saved rows belong to
        /// that user. It then diffs the settings against the stored ones, saves new and updated
        /// items in one SaveList, and deletes the removed items. The save runs first, so if it
        /// throws, nothing is deleted.
        /// </summary>
        public void ModifySettingsForUser(long? userId, UserSettingsCollection newSettings)
        {
            if (newSettings == null)
                throw new ArgumentNullException(nameof(newSettings));

            if (!userId.HasValue)
                throw new InvalidOperationException("User primaryKey must be != null");

            foreach (var item in newSettings.GetList())
            {
                item.UserId = userId.Value;
            }

            // The current settings come from GetForUser, which queries the repository directly
            // instead of the cache.
            var listComparer = new SettingsListComparer(GetForUser(userId),
                newSettings.GetList().Cast<ISetting>().ToList());
            listComparer.BuildComparison();
            listComparer.LogStats();

            // Cast<UserSetting> throws InvalidCastException if the comparer returns an ISetting of
            // another type.
            var itemsToSave = new List<UserSetting>(listComparer.NewSettings.Cast<UserSetting>());
            itemsToSave.AddRange(listComparer.UpdatedSettings.Cast<UserSetting>());

            SaveList(itemsToSave);
            // An empty RemovedSettings list makes DeleteListPhysical return without touching the
            // repository.
            DeleteListPhysical(listComparer.RemovedSettings.Cast<UserSetting>().ToList());
        }


        public List<UserSetting> GetForUser(long? userId)
        {
            // Casting a null long? throws InvalidOperationException. ModifySettingsForUser checks
            // for null before calling this.
            var records = _repository.GetByUserId((long)userId);
            return _mapper.MapList(records);
        }

        #endregion

    }
}
