/*
 * Serves application settings from a shared cache and writes changes through the repository. Reads
 * go to the cache under a single collection key, which is filled from the repository's full record
 * list and mapped to business objects on demand. Saves validate first, write through the
 * repository, copy the generated id back onto the setting and then update the cached entry.
 * Lookups by setting key use a static lookup collection built lazily from the cached list. A
 * cache-change event for this key discards that lookup so the next lookup rebuilds it. Deletes
 * remove the row, evict the cached entry and clear the setting's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.Settings;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Settings;

public class ApplicationSettingService : IApplicationSettingService
{
    private readonly CacheServiceIndexedList _cacheService;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly ApplicationSettingsRecordDALToBLLMapper _mapper;
    private readonly IApplicationSettingsRecordRepository _repository;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private const string CacheableItemKey = "ApplicationSettingsCollectionKey";

    /// <summary>
    /// Shared by all instances. Null means the lookup must be rebuilt by EnsureLoad before any key
    /// lookup.
    /// </summary>
    private static ApplicationSettingsCollection _settingsList;
    private static readonly object _lock = new();

    public ApplicationSettingService(CacheServiceIndexedList cacheService,
        IEntityModelErrorFactory modelAnomalyFactory,
        IApplicationSettingsRecordRepository repository,
        ApplicationSettingsRecordDALToBLLMapper mapper)
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
        // The handler is static, so an event raised from any instance resets the one shared
        // lookup.
        CacheEventsHub.CacheModified += CacheServiceBaseOnCacheUpdated;
    }

    /// <summary>
    /// The cache receives the repository loader, the mapper and the Id key selector, which it uses
    /// to fill the collection stored under CacheableItemKey.
    /// </summary>
    public IEnumerable<ApplicationSetting> GetAll() =>
        _cacheService.GetEnumerable(CacheableItemKey,
            () => _repository.GetAll(),
            _mapper,
            e => e.Id);

    /// <summary>
    /// Uses the same full-list loader as GetAll, so fetching one id can load every setting. The
    /// allowNonExisting flag is passed to the cache unchanged.
    /// </summary>
    public ApplicationSetting GetById(long id,
        bool allowNonExisting = false) =>
        _cacheService.GetItem(CacheableItemKey,
            () => _repository.GetAll(),
            _mapper,
            e => e.Id,
            id,
            allowNonExisting);

    public void ClearCache() => _cacheService.Cleanup(CacheableItemKey);

    #region Functional operations
    public void Save(ApplicationSetting applicationSetting)
    {
        Logger.Trace("Attempts to save ApplicationSetting with id " + applicationSetting.Id);

        // Validation runs before mapping, so an invalid setting never reaches the repository or
        // the cache.
        var validationErrors = ValidateBeforeSave(applicationSetting).ToList();
        if (validationErrors.Any())
            throw new DataValidationException(applicationSetting.PrintableIdentifier, "The object can't be saved with its current values", validationErrors);
        var dalObject = _mapper.ReverseMap(applicationSetting);
        _repository.Save(dalObject);
        // The cache is keyed by this generated id, so it must be copied back before the cache
        // update.
        applicationSetting.Id = dalObject.ApplicationSettingId;
        _cacheService.AddOrUpdateItem(CacheableItemKey, applicationSetting.Id, applicationSetting);
    }

    public void SaveList(IList<ApplicationSetting> applicationSettings)
    {
        // Every item is validated before any item is saved, so one invalid setting means none are
        // written.
        foreach (var applicationSetting in applicationSettings)
        {
            var validationErrors = ValidateBeforeSave(applicationSetting).ToList();
            if (validationErrors.Any())
                throw new DataValidationException(applicationSetting.PrintableIdentifier, "The object can't be saved with its current values", validationErrors);
        }
        var dalObjects = _mapper.ReverseMapList(applicationSettings);
        _repository.SaveList(dalObjects);
        //We must reinsert the generated id into the created objects
        for (var i = 0; i < dalObjects.Count; i++)
        {
            var newBllObject = applicationSettings[i];
            var dalObject = dalObjects[i];
            if (dalObject == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NULL_OBJECT_RETURNED_FROM_DAL, "Null object returned from DAL after Save");
            if (dalObject.ApplicationSettingId == 0)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NULL_OBJECT_RETURNED_FROM_DAL, "Null id or default value id returned from DAL after Save");
            // A setting that already had an id must come back with the same id. New settings, with
            // a null Id, take whatever id was generated.
            if (newBllObject.Id != null && newBllObject.Id != dalObject.ApplicationSettingId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NULL_OBJECT_RETURNED_FROM_DAL, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            newBllObject.Id = dalObject.ApplicationSettingId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, newBllObject.Id, newBllObject);
        }
    }
    #endregion

    #region Validation
    public IEnumerable<IEntityModelError> ValidateBeforeSave(ApplicationSetting applicationSetting) =>
        applicationSetting.Validate(_modelAnomalyFactory);
    #endregion

    #region Special operations

    /// <summary>
    /// A missing key throws because allowMissing is false. An unchanged value returns without a
    /// write. A value the setting rejects is ignored without any error.
    /// </summary>
    public void UpdateSettingValue(string settingName,
        string? settingValue)
    {
        var actual = GetByKey(settingName, false);
        if (actual.CompareValue(settingValue))
            return;
        if (actual.VerifyIfValueAcceptable(settingValue))
        {
            actual.SetValue(settingValue);
            Save(actual);
        }
    }

    /// <summary>
    /// Returns the raw string value previously stored for a setting
    /// </summary>
    public string? GetSettingValue(string settingName, bool allowMissing = false)
    {
        // A MissingElementException raised during the lookup is logged and turned into null. With
        // allowMissing set, a missing setting also yields null.
        try
        {
            var targetSetting = GetByKey(settingName, allowMissing);
            return targetSetting?.GetStringValue();
        }
        catch (MissingElementException ex)
        {
            Logger.Error(ex, "cannot find actual setting in database");
            return null;
        }
    }
    #endregion



    public void DeletePhysical(ApplicationSetting applicationSetting)
    {
        Logger.Trace("Attempts to delete ApplicationSetting with id " + applicationSetting?.Id);
        if (applicationSetting == null) throw new ArgumentNullException(nameof(applicationSetting));
        if (applicationSetting.Id == null) throw new ArgumentException("Unable to delete ApplicationSetting object with primary key = null");
        // The row is re-read by id, so a missing row throws DELETED_OBJECT_MISSING before the
        // cache is touched.
        var dalObject = _repository.GetById(applicationSetting.Id.Value);
        if (dalObject == null) throw new TechnicalException(TechnicalExceptionCodesEnum.DELETED_OBJECT_MISSING, $"The DAL object ApplicationSetting with Id {applicationSetting.Id} does not exist");
        _repository.Delete(dalObject);
        _cacheService.RemoveItem<long?, ApplicationSetting>(CacheableItemKey, applicationSetting.Id);
        // Clearing the id marks the object as no longer persisted.
        applicationSetting.Id = null;
    }

    public void DeleteListPhysical(IList<ApplicationSetting> applicationSettings)
    {
        if (applicationSettings == null) throw new ArgumentNullException(nameof(applicationSettings));
        // Null ids are checked before the empty check. An empty list returns without calling the
        // repository.
        if (applicationSettings.Any(e => e.Id == null)) throw new ArgumentException("Unable to delete ApplicationSetting object with primary key = null");
        if (!applicationSettings.Any()) return;
        Logger.Trace("Attempts to delete a list of " + applicationSettings.Count + " applicationSettings");
        // Unlike the single delete, the given objects are mapped directly and not re-read from the
        // repository first.
        var dalObjects = _mapper.ReverseMapList(applicationSettings);
        _repository.DeleteList(dalObjects);
        foreach (var applicationSetting in applicationSettings)
        {
            _cacheService.RemoveItem<long?, ApplicationSetting>(CacheableItemKey, applicationSetting.Id);
            applicationSetting.Id = null;
        }
    }

    public ApplicationSetting GetByKey(string settingKey, bool allowMissing = false)
    {
        return EnsureLoad().GetSetting(settingKey, allowMissing);
    }

    public IEnumerable<ApplicationSetting> GetByCategory(SettingCategory category)
    {
        // Filters on the definition's category id, then orders by the definition's display order
        // using DefaultOrderer.
        return GetAll()
            .Where(e => e.SettingDefinition.SettingCategoryId == category.Id)
            .OrderBy(e => DefaultOrderer.DisplayOrderOrderer<ISettingDefinition>()(e.SettingDefinition));
    }

    private static void CacheServiceBaseOnCacheUpdated(object sender, CacheUpdateEventArgs e)
    {
        // Only changes to this service's collection key discard the lookup. Other cached
        // collections leave it intact.
        if (e.ItemCollectionKey == CacheableItemKey)
        {
            _settingsList = null;
        }
    }

    private ApplicationSettingsCollection EnsureLoad()
    {
        lock (_lock)
        {
            // The build is checked and done inside the lock, so concurrent callers build the
            // lookup only once per invalidation. The lookup is returned from inside the lock, so a
            // later reset by a cache change does not reach this caller.
            if (_settingsList == null)
            {
                Logger.Debug("Building ApplicationSettingsList");
                // Built from GetAll, so the lookup reflects the cached collection as it stands at
                // build time.
                _settingsList = new ApplicationSettingsCollection(GetAll());
            }
            return _settingsList;
        }
    }
}
