/*
 * Serves DataType entities from one cached collection, indexed by id and kept under a single key.
 * The collection is loaded from the repository and mapped to entities on first use. Reads all go
 * through that collection: lookups by id or name, label checks and ordered lists. Saves and
 * deletes write to the repository first and then patch the matching cached entries, so the
 * collection stays in step without a full reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Meta;

public class DataTypeService(
    CacheServiceIndexedList cacheService, 
    IEntityModelErrorFactory modelAnomalyFactory,
    IDataTypesRecordRepository repository, 
    DataTypesRecordDaltoBLLMapper mapper)
    : IDataTypeService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// All reads and writes share this one key, so ClearCache drops the whole collection at once.
    /// </summary>
    private const string CacheableItemKey = "DataTypesCollectionKey";
    
    public IEnumerable<DataType> GetAll()
    {
        // The repository loader is handed to the cache service rather than called here, and the
        // key selector indexes entries by Id so later single-item updates and removals can target
        // them.
        return cacheService.GetEnumerable(CacheableItemKey, () => repository.GetAll(), mapper, e => e.Id);
    }

    public DataType? GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // A forced reload refreshes only this one entry, and only when the collection is already
        // cached. Otherwise nothing is fetched here and the lookup below is left to fill the
        // cache.
        if (forceReload && cacheService.ContainsItemCollection(CacheableItemKey))
        {
            var record = repository.GetById(id);
            // If the repository has no such record, the cached entry is not touched here, and the
            // lookup below decides the outcome through allowNonExisting.
            if (record != null)
            {
                var dataType = mapper.Map(record);
                cacheService.AddOrUpdateItem(CacheableItemKey, dataType.Id, dataType);
            }
        }
        
        return cacheService.GetItem<DAL.Model.DataTypesRecord, DataType, long?>(CacheableItemKey, () => repository.GetAll(), mapper, e => e.Id, id, allowNonExisting);
    }
    
    public void ClearCache()
    {
        cacheService.Cleanup(CacheableItemKey);
    }

    public void Save(DataType dataType)
    {
        Logger.Trace("Attempts to save DataType with id " + dataType.Id);

        // Validation runs before any mapping or database work, so an invalid entity never reaches
        // the repository and the cache stays unchanged.
        var validationErrors = ValidateBeforeSave(dataType).ToList();
        if (validationErrors.Any())
        {
            throw new DataValidationException(dataType.PrintableIdentifier,
                "The object can't be saved with its current values", validationErrors);
        }

        
        var record = mapper.ReverseMap(dataType);
        repository.Save(record);
        // The key set on the record by the repository save is copied back, so a new entity has its
        // id before it is cached under that id.
        dataType.Id = record.DataTypeId;
        
        // Enrich current cache
        cacheService.AddOrUpdateItem(CacheableItemKey, dataType.Id, dataType);
    }
    
    public void SaveList(IList<DataType> dataTypes)
    {
        // Every item is validated before anything is written, so one invalid item stops the whole
        // batch and none are saved.
        foreach (var e in dataTypes)
        {
            var validationErrors = ValidateBeforeSave(e).ToList();
            if (validationErrors.Any())
            {
                throw new DataValidationException(e.PrintableIdentifier,
                    "The object can't be saved with its current values", validationErrors);
            }
        }

        var records = mapper.ReverseMapList(dataTypes);
        repository.SaveList(records);
            
        // Records are paired with entities by position, which relies on the mapper keeping the
        // list order and count.
        for (var i = 0; i < records.Count; i++)
        {
            var dataType = dataTypes[i];
            var record = records[i];

            if (record == null)
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_ERROR,
                    "Null object returned from DAL after Save");
            }

            if (record.DataTypeId == 0)
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_ERROR,
                    "Null id or default value id returned from DAL after Save");
            }

            // An entity that already had an id must get the same id back, while a new one with a
            // null id takes the assigned key. For example, entity id 7 paired with record id 8
            // throws.
            if (dataType.Id.HasValue && (dataType.Id != record.DataTypeId))
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_ERROR,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            dataType.Id = record.DataTypeId;
            cacheService.AddOrUpdateItem(CacheableItemKey, dataType.Id, dataType);
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(DataType dataType)
    {
        return dataType.Validate(modelAnomalyFactory);
    }

    public void DeletePhysical(DataType dataType)
    {
        Logger.Trace("Attempts to delete DataType with id " + dataType.Id);

        if (dataType == null)
        {
            throw new ArgumentNullException(nameof(dataType));
        }
        else if (!dataType.Id.HasValue)
        {
            throw new ArgumentException("Unable to delete DataType object with primary key = null");
        }
        
        // The record is reloaded rather than reverse-mapped from the argument, which is what lets
        // the long overload pass a stub that holds only the id.
        var existing =  repository.GetById(dataType.Id.Value);
        if (existing == null)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.MISSING_DATA, "The DAL object DataType with Id " + dataType.Id + " does not exist");
        }
        
        repository.Delete(existing);
        // Remove from current cache
        cacheService.RemoveItem<long?, DataType>(CacheableItemKey, dataType.Id);
        // Clearing the id marks the in-memory instance as no longer stored, after both the
        // repository row and the cache entry are gone.
        dataType.Id = null;
    }

    public void DeletePhysical(long dataTypeId)
    {
        // A stub with just the id is enough, because the overload called here reloads the record
        // by id and throws if it does not exist.
        var dataType = new DataType
        {
            Id = dataTypeId
        };
        DeletePhysical(dataType);
    }

    public void DeleteListPhysical(IList<DataType> dataTypes)
    {
        if (dataTypes == null)
        {
            throw new ArgumentNullException(nameof(dataTypes));
        }

        // The null-id check runs before the empty check, and a single missing id rejects the whole
        // list before anything is deleted.
        if (dataTypes.Any(e => !e.Id.HasValue))
        {
            throw new ArgumentException("Unable to delete DataType object with primary key = null");
        }

        // An empty list returns without logging and without calling the repository.
        if (!dataTypes.Any())
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + dataTypes.Count + " dataTypes");

        // Unlike the single delete, the records are mapped straight from the entities, with no
        // existence check first.
        var records = mapper.ReverseMapList(dataTypes);
        repository.DeleteList(records);

        foreach (var actionButton in dataTypes)
        {
            cacheService.RemoveItem<long?, DataType>(CacheableItemKey, actionButton.Id);
            actionButton.Id = null;
        }
    }

    public DataType? GetByName(string name)
    {
        // Scans the cached collection and returns the first entry whose Is matches the name, or
        // null when none does.
        return GetAll().FirstOrDefault(d => d.Is(name));
    }

    public IEnumerable<DataType> GetAllOrdered()
    {
        return GetAll().OrderBy(DefaultOrderer.LabelOrderer<DataType>());
    }
    
    public IEnumerable<DataType> GetAllForFieldsOrdered()
    {
        // Keeps only entries whose InternalDataType is false, then sorts them with the same label
        // orderer as GetAllOrdered.
        return GetAll().Where(d => !d.InternalDataType).OrderBy((DefaultOrderer.LabelOrderer<DataType>()));
    }

    public bool Exists(string label, long? currentId)
    {
        // Matches label against either the internal name or the display label, ignoring case, and
        // skips the entry whose Id equals currentId. For example, with currentId 5, the entry with
        // Id 5 named "Text" does not count, so keeping an item's own name is not a conflict.
        return GetAll().Any(r =>
            (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) 
            || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
    }
}
