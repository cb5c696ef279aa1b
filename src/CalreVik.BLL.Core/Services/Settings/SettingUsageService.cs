/*
 * Manages SettingUsage records and keeps a mapped copy of them in one cache collection, indexed by
 * Id and filled from the repository on first use. Reads go through that cache. Saves validate, map
 * back to the data model, persist, copy the database id onto the business object and then update
 * the cache. Deletes remove the row first, then evict the cache entry and clear the object's Id.
 * Lookups by name scan the whole cached list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Settings;

public class SettingUsageService(
    CacheServiceIndexedList cacheService,
    IEntityModelErrorFactory modelAnomalyFactory,
    ISettingUsagesRecordRepository repository,
    SettingUsagesRecordDALToBLLMapper mapper) : ISettingUsageService
{
    /// <summary>
    /// Name of the single cache collection that every read, save and delete in this service shares.
    /// </summary>
    private const string CacheableItemKey = "SettingUsagesCollectionKey";
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    #region Read Operations

    public IEnumerable<SettingUsage> GetAll()
    {
        return cacheService.GetEnumerable(CacheableItemKey, () => repository.GetAll(), mapper, (e) => e.Id);
    }

    public SettingUsage GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // A refresh is only useful when the collection is already loaded, because otherwise
        // GetItem loads everything fresh. If the repository no longer has the row, the cached
        // entry is left as it is.
        if (forceReload && cacheService.ContainsItemCollection(CacheableItemKey))
        {
            var owner = repository.GetById(id);
            if (owner != null)
            {
                var mapped = mapper.Map(owner);
                cacheService.AddOrUpdateItem(CacheableItemKey, mapped.Id, mapped);
            }
        }
        return cacheService.GetItem(CacheableItemKey, () => repository.GetAll(), mapper, (e) => e.Id, id, allowNonExisting);
    }

    public void ClearCache()
    {
        cacheService.Cleanup(CacheableItemKey);
    }

    #endregion

    #region Save Operations

    public void Save(SettingUsage settingUsage)
    {
        Logger.Trace("Attempts to save SettingUsage with id " + settingUsage.Id);
        // ToList runs the validation once, so Any and the exception both see the same anomalies.
        var anomalies = ValidateBeforeSave(settingUsage).ToList();
        if (anomalies.Any())
            throw new DataValidationException(settingUsage.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
        var dbObject = mapper.ReverseMap(settingUsage);
        repository.Save(dbObject);
        // Copies the database id back so that a new entity gets its generated id before it is
        // cached.
        settingUsage.Id = dbObject.SettingUsageId;
        cacheService.AddOrUpdateItem(CacheableItemKey, settingUsage.Id, settingUsage);
    }

    public void SaveList(IList<SettingUsage> settingUsages)
    {
        // Every item is validated before anything is saved, so one invalid item aborts the whole
        // batch and nothing is persisted.
        foreach (var item in settingUsages)
        {
            var anomalies = ValidateBeforeSave(item).ToList();
            if (anomalies.Any())
                throw new DataValidationException(item.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
        }

        var dbObjects = mapper.ReverseMapList(settingUsages);
        repository.SaveList(dbObjects);

        // Pairs items by position, so it relies on ReverseMapList and SaveList keeping the list
        // order. For example, a business item with Id 5 paired with a database row of Id 7 throws.
        // Items before the failing index have already been cached.
        for (int i = 0; i < dbObjects.Count; i++)
        {
            var bizObject = settingUsages[i];
            var dbObject = dbObjects[i];
            if (dbObject == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NullOrDefaultIdReturnedFromDAL, "Null object returned from DAL after Save");
            if (dbObject.SettingUsageId == 0)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NullOrDefaultIdReturnedFromDAL, "Null id or default value id returned from DAL after Save");
            if (bizObject.Id.HasValue && bizObject.Id != dbObject.SettingUsageId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.NullOrDefaultIdReturnedFromDAL, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            bizObject.Id = dbObject.SettingUsageId;
            cacheService.AddOrUpdateItem(CacheableItemKey, bizObject.Id, bizObject);
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(SettingUsage settingUsage)
    {
        return settingUsage.Validate(modelAnomalyFactory);
    }

    #endregion

    #region Delete Operations

    public void DeletePhysical(SettingUsage settingUsage)
    {
        Logger.Trace("Attempts to delete SettingUsage with id " + settingUsage?.Id);
        if (settingUsage == null)
            throw new ArgumentNullException(nameof(settingUsage));
        if (!settingUsage.Id.HasValue)
            throw new ArgumentException("Unable to delete SettingUsage object with primary key = null");
        // Checks that the row exists first. A missing row throws and leaves the cache untouched.
        var dbObject = repository.GetById(settingUsage.Id.Value);
        if (dbObject == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.DALObjectNotFound, $"The DAL object SettingUsage with Id {settingUsage.Id} does not exist");
        repository.Delete(dbObject);
        cacheService.RemoveItem<long?, SettingUsage>(CacheableItemKey, settingUsage.Id);
        // A null Id marks the object as no longer persisted, which is the same state as an unsaved
        // object.
        settingUsage.Id = null;
    }

    public void DeletePhysical(long settingUsageId)
    {
        // A stub carrying only the Id is enough, because the delete path reads nothing else from
        // the object.
        var dataModel = new SettingUsage { Id = settingUsageId };
        DeletePhysical(dataModel);
    }

    public void DeleteListPhysical(IList<SettingUsage> settingUsages)
    {
        if (settingUsages == null)
            throw new ArgumentNullException(nameof(settingUsages));
        // The null-Id check comes before the empty check. An empty list returns without calling
        // the repository.
        if (settingUsages.Any(e => !e.Id.HasValue))
            throw new ArgumentException("Unable to delete SettingUsage object with primary key = null");
        if (!settingUsages.Any())
            return;
        Logger.Trace("Attempts to delete a list of " + settingUsages.Count + " settingUsages");
        var dbObjects = mapper.ReverseMapList(settingUsages);
        // Unlike the single delete, this does not check that the rows exist before deleting them.
        repository.DeleteList(dbObjects);
        foreach (var item in settingUsages)
        {
            cacheService.RemoveItem<long?, SettingUsage>(CacheableItemKey, item.Id);
            item.Id = null;
        }
    }

    #endregion

    #region Basic

    public SettingUsage GetByName(string elementName)
    {
        return GetAll().FirstOrDefault(a => a.Is(elementName));
    }

    public IEnumerable<SettingUsage> GetAllOrdered()
    {
        // No ordering is applied: this returns whatever order the cache yields.
        return GetAll();
    }

    public bool Exists(string label, long? currentId)
    {
        // Matches the label against either the internal name or the display label, ignoring case
        // but not spaces. A record whose Id equals currentId is excluded, so record 3 keeping its
        // own name "UserSettings" is not reported as a duplicate.
        return GetAll().Any(r => 
            (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
            && r.Id != currentId);
    }

    public SettingUsage GetUserSettingsUsage()
    {
        // Looks the record up by a fixed internal name and returns null when no cached record
        // matches.
        return GetAll().FirstOrDefault(a => a.Is("UserSettings"));
    }

    public SettingUsage GetApplicationSettingsUsage()
    {
        return GetAll().FirstOrDefault(a => a.Is("ApplicationSettings"));
    }

    public SettingUsage GetConnectivitySettingsUsage()
    {
        return GetAll().FirstOrDefault(a => a.Is("ConnectivitySettings"));
    }

    #endregion
}
