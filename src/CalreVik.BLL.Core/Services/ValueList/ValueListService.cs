using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.ValueList;

/// <summary>
/// Domain service for transverse valueLists
/// </summary>
public class ValueListService : IValueListService, IFindExisting
{
    /// <summary>
    /// Single cache slot that holds every non-deleted value list, indexed by id; all reads and
    /// writes below go through this key.
    /// </summary>
    private const string CacheableItemKey = "ValueListsCollectionKey";

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly CacheServiceIndexedList _cacheService;

    [NotNull] private readonly IEntityTranslationProvider _entityTranslationProvider;

    private readonly ValueListsRecordDALToBLLMapper _mapper;

    private readonly IValueListsRecordRepository _repository;

    private readonly IEntityModelErrorFactory _modelAnomalyFactory;

    /// <summary>
    /// Constructor
    /// </summary>
    public ValueListService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IValueListsRecordRepository repository,
        ValueListsRecordDALToBLLMapper mapper, IEntityTranslationProvider entityTranslationProvider)
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
        _modelAnomalyFactory = modelAnomalyFactory;
    }

    /// <summary>
    /// Retrieve all the valueLists that exist
    /// </summary>
    public IEnumerable<Entities.ValueLists.ValueList> GetAll()
    {
        // On a cache miss the whole non-deleted set is loaded from the repository, mapped and
        // indexed by Id, so later calls are served from memory.
        return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAllNonDeleted(), _mapper, e => e.Id);
    }

    /// <summary>
    /// Retrieve a valueLists by its id
    /// </summary>
    /// <param name="id">id of the valueLists to search and retrieve</param>
    public Entities.ValueLists.ValueList GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // A reload is only worth doing when the collection is already cached; otherwise the
        // GetItem call below loads everything fresh anyway.
        if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
        {
            ValueListsRecord freshRecord = _repository.GetById(id);
            // A record missing in the repository is not evicted here, so a stale cached copy can
            // still be returned below.
            if (freshRecord != null)
            {
                Entities.ValueLists.ValueList freshValueLists = _mapper.Map(freshRecord);
                _cacheService.AddOrUpdateItem(CacheableItemKey, freshValueLists.Id, freshValueLists);
            }
        }

        // With allowNonExisting false, an id absent from the cached set is reported by the cache
        // service rather than returned as null.
        return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAllNonDeleted(), _mapper, e => e.Id, id, allowNonExisting);
    }

    /// <summary>
    /// Retrieve a valueLists by internal name
    /// </summary>
    public Entities.ValueLists.ValueList GetByName(string internalName)
    {
        // Exact, case-sensitive match on InternalName; the first hit wins and null is returned
        // when none matches. Exists uses a case-insensitive match instead.
        return GetAll().FirstOrDefault(v => v.InternalName == internalName);
    }

    /// <summary>
    /// Invalidates the cache of any BLL ValueLists and forces its repopulation
    /// </summary>
    public void ClearCache()
    {
        _cacheService.Cleanup(CacheableItemKey);
    }

    /// <summary>
    /// Saves changes to an existing valueLists or saves a new valueLists
    /// </summary>
    public void Save(Entities.ValueLists.ValueList valueList)
    {
        // Validation is skipped for an item marked for deletion, so an invalid item can still be
        // logically deleted.
        if (!valueList.DeleteAtNextSave)
        {
            Logger.Trace("Attempts to save ValueList with id " + valueList.Id);
            // no physical save if validation throws anomalies
            List<IEntityModelError> anomalies = ValidateBeforeSave(valueList).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(valueList.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
            }
        }
        else
        {
            Logger.Trace("Attempts to logical delete ValueList with id " + valueList.Id);
        }

        // The same repository Save covers both insert/update and the logical delete; the
        // DeleteAtNextSave flag decides what happens to the cache afterwards.
        ValueListsRecord entity = _mapper.ReverseMap(valueList);
        _repository.Save(entity);
        if (valueList.DeleteAtNextSave)
        {
            _cacheService.RemoveItem<long?, Entities.ValueLists.ValueList>(CacheableItemKey, valueList.Id);
            valueList.Id = null; // BE careful, we don't want any future reference to the object the reference a deleted entity
            valueList.DeleteAtNextSave = false;
        }
        else
        {
            // Copy the id assigned by the repository back before caching, so a new item is indexed
            // under its real key and not under null.
            valueList.Id = entity.ValueListId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, valueList.Id, valueList);
        }
    }

    public void SaveList(IList<Entities.ValueLists.ValueList> valueLists)
    {
        // Every item is validated before anything is written, so one invalid item aborts the whole
        // batch with nothing persisted.
        foreach (Entities.ValueLists.ValueList user in valueLists.Where(u => !u.DeleteAtNextSave))
        {
            List<IEntityModelError> anomalies = ValidateBeforeSave(user).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(user.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
            }
        }

        List<ValueListsRecord> entities = _mapper.ReverseMapList(valueLists);

        _repository.SaveList(entities);

        // Results are matched to inputs by position, so this relies on ReverseMapList and SaveList
        // keeping order and count.
        for (int i = 0; i < entities.Count; i++)
        {
            Entities.ValueLists.ValueList valueList = valueLists[i];
            ValueListsRecord entity = entities[i];

            if (entity == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceSaveNullReturned, "Null object returned from DAL after Save");
            }

            // An id of 0 means the repository assigned no key; caching under it would collide with
            // other unsaved items.
            if (entity.ValueListId == 0)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceSaveNullReturned, "Null id or default value id returned from DAL after Save");
            }

            // A pre-existing id that differs from the returned one means the positional pairing
            // broke, so reassigning ids would corrupt the cache.
            if (valueList.Id != null && valueList.Id != entity.ValueListId)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceSaveNullReturned,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            if (valueList.DeleteAtNextSave)
            {
                _cacheService.RemoveItem<long?, Entities.ValueLists.ValueList>(CacheableItemKey, valueList.Id);
                valueList.Id = null; // BE careful, we don't want any future reference to the object the reference a deleted entity
                valueList.DeleteAtNextSave = false;
            }
            else
            {
                valueList.Id = entity.ValueListId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, valueList.Id, valueList);
            }
        }
    }

    /// <summary>
    /// Takes an action before save and a valueLists to check any condition before save
    /// </summary>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(Entities.ValueLists.ValueList valueList)
    {
        return valueList.Validate(_modelAnomalyFactory);
    }

    /// <summary>
    /// Delete physically a valueLists from the current data repository
    /// </summary>
    public void DeletePhysical(Entities.ValueLists.ValueList valueList)
    {
        Logger.Trace("Attempts to delete ValueList with id " + valueList?.Id);
        if (valueList == null)
        {
            throw new ArgumentNullException(nameof(valueList));
        }

        if (valueList.Id == null)
        {
            throw new ArgumentException("Unable to delete ValueList object with primary key = null");
        }

        ValueListsRecord entity = _repository.GetById(valueList.Id.Value);
        if (entity == null)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceEntityDoesNotExist, "The DAL object ValueList with Id " + valueList.Id + " does not exist");
        }

        _repository.Delete(entity);
        _cacheService.RemoveItem<long?, Entities.ValueLists.ValueList>(CacheableItemKey, valueList.Id);
        valueList.Id = null; // To keep things clean, if some other objects were referring to this one, they will not reference an unexisting entity
    }

    /// <summary>
    /// Delete physically a valueLists object from the current data repository
    /// </summary>
    public void DeletePhysical(long Id)
    {
        var valueList = new Entities.ValueLists.ValueList(_entityTranslationProvider) { Id = Id };
        DeletePhysical(valueList);
    }

    /// <summary>
    /// Efficiently deletes physically a list of valueLists.
    /// </summary>
    public void DeleteListPhysical(IList<Entities.ValueLists.ValueList> valueLists)
    {
        if (valueLists == null)
        {
            throw new ArgumentNullException(nameof(valueLists));
        }

        // Checked before the empty test; a list holding any unsaved item is rejected as a whole
        // and nothing is deleted.
        if (valueLists.Any(e => e.Id == null))
        {
            throw new ArgumentException("Unable to delete ValueList object with primary key = null");
        }

        // An empty list returns without a repository call.
        if (!valueLists.Any())
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + valueLists.Count + " valueLists");
        // Records are built from the BLL items without re-reading them, so an id no longer in the
        // store is not caught here, unlike the single-item delete.
        List<ValueListsRecord> entities = _mapper.ReverseMapList(valueLists);
        _repository.DeleteList(entities);
        foreach (Entities.ValueLists.ValueList valueList in valueLists)
        {
            _cacheService.RemoveItem<long?, Entities.ValueLists.ValueList>(CacheableItemKey, valueList.Id);
            valueList.Id = null;
        }
    }

    /// <summary>
    /// Verifies that a entity with this label exists or not, excluding the case where the Ids are equal
    /// </summary>
    public bool Exists(string label, long? currentId)
    {
        // True when another list already uses this text as its internal name or label, ignoring
        // case; the item whose id equals currentId is excluded so renaming an item to its own name
        // passes. A null currentId excludes only items without an id.
        bool OtherExists(Entities.ValueLists.ValueList d)
        {
            return (string.Equals(d.InternalName, label, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(d.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
                   && d.Id != currentId;
        }

        return GetAll().Any(OtherExists);
    }
}
