/*
 * Keeps metadata families in one cache collection backed by a repository, and converts between DAL
 * records and BLL entities with the mapper. Reads go through the cache service, which is given the
 * repository's GetAll and the mapper to build the whole collection. Saves validate every entity
 * before writing to the repository, then copy the database id back onto each entity before putting
 * it in the cache. Deletes remove the database record first, then evict the cache entry and set
 * the entity's Id to null.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using NLog;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Meta;

/// <summary>
/// A service for managing metadata families in the application.
/// </summary>
public class MetadataFamilyService : IMetadataFamilyService
{
    private readonly CacheServiceIndexedList _cacheService;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly MetadataFamiliesRecordDALToBLLMapper _mapper;
    private readonly IMetadataFamiliesRecordRepository _repository;
    /// <summary>
    /// Every cache call uses this key, so reads, writes and ClearCache all act on the same
    /// collection.
    /// </summary>
    private const string CacheableItemKey = "MetadataFamiliesCollectionKey";

    /// <summary>
    /// Creates a new instance of <see cref="MetadataFamilyService"/>.
    /// </summary>
    /// <param name="cacheService">The injected instance of <see cref="CacheServiceIndexedList"/></param>
    /// <param name="modelAnomalyFactory">The injected instance of <see cref="IEntityModelErrorFactory"/> used to build validation errors</param>
    /// <param name="repository"></param>
    /// <param name="mapper"></param>
    public MetadataFamilyService(CacheServiceIndexedList cacheService,
        IEntityModelErrorFactory modelAnomalyFactory,
        IMetadataFamiliesRecordRepository repository,
        MetadataFamiliesRecordDALToBLLMapper mapper)
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
    }


    ///<inheritdoc cref="IDataReadService{T}"/>
    public IEnumerable<MetadataFamily> GetAll()
    {

        return
            _cacheService.GetEnumerable(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id);
    }

    ///<inheritdoc cref="IDataReadService{T}"/>
    public MetadataFamily GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // The database refresh only runs when the collection is already cached. Otherwise GetItem
        // below gets the full loader anyway. If the record is no longer in the database, the
        // cached entry is left untouched.
        if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
        {
            var objectFound = _repository.GetById(id);
            if (objectFound != null)
            {
                var mapped = _mapper.Map(objectFound);
                _cacheService.AddOrUpdateItem(CacheableItemKey, mapped.Id, mapped);
            }
        }
        // The cache service receives allowNonExisting and decides what happens when the id is
        // missing from the collection.
        return _cacheService.GetItem(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id, id, allowNonExisting);
    }


    ///<inheritdoc cref="IDataReadService{T}"/>
    public void ClearCache()
    {
        _cacheService.Cleanup(CacheableItemKey);
    }


    ///<inheritdoc cref="ICreateUpdateDataService{T}"/>
    public void Save(MetadataFamily metadataFamily)
    {
        
        Logger.Trace("Attempts to save MetadataFamily with id " + metadataFamily.Id);
        // ToList runs Validate once, so Any and the exception share the same error list.
        var validationErrors = ValidateBeforeSave(metadataFamily).ToList();
        if (validationErrors.Any())
        {
            throw new DataValidationException(metadataFamily.PrintableIdentifier,
                "The object can't be saved with its current values", validationErrors);
        }
        //Update the database
        var mappedObject = _mapper.ReverseMap(metadataFamily);
        _repository.Save(mappedObject);
        //Update the cache
        metadataFamily.Id = mappedObject.MetadataFamilyId;
        _cacheService.AddOrUpdateItem(CacheableItemKey, metadataFamily.Id, metadataFamily);
    }

    ///<inheritdoc cref="ICreateUpdateDataService{T}"/>
    public void SaveList(IList<MetadataFamily> metadataFamilys)
    {
        
        // All items are validated before anything is written. One invalid item aborts the whole
        // list, and nothing reaches the repository.
        foreach (var metadataFamily in metadataFamilys)
        {
            var validationErrors = ValidateBeforeSave(metadataFamily).ToList();
            if (validationErrors.Any())
            {
                throw new DataValidationException(metadataFamily.PrintableIdentifier,
                    "The object can't be saved with its current values", validationErrors);
            }
        }


        //Update the database
        var mappedObjectList = _mapper.ReverseMapList(metadataFamilys);
        _repository.SaveList(mappedObjectList);

        // Index i pairs each DAL record with its input entity. This relies on ReverseMapList and
        // SaveList keeping the list's order and count.
        for (var i = 0; i < mappedObjectList.Count; i++)
        {
            var mappedObject = mappedObjectList[i];
            var inputObject = metadataFamilys[i];
            if (mappedObject == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DbReturnsNullObject,
                    "Null object returned from DAL after Save");
            }

            if (mappedObject.MetadataFamilyId == 0)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DbReturnsNullObject,
                    "Null id or default value id returned from DAL after Save");
            }

            // An input with Id 7 must come back with MetadataFamilyId 7. An input with a null Id
            // takes whatever id the database assigned.
            if (inputObject.Id.HasValue && inputObject.Id != mappedObject.MetadataFamilyId)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DbReturnsNullObject,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }


            inputObject.Id = mappedObject.MetadataFamilyId;
            //Update the cache
            _cacheService.AddOrUpdateItem(CacheableItemKey, inputObject.Id, inputObject);
        }
    }

    ///<inheritdoc cref="ICreateUpdateDataService{T}"/>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataFamily metadataFamily)
    {
        return metadataFamily.Validate(_modelAnomalyFactory);
    }


    ///<inheritdoc cref="IDeleteDataService{T}"/>
    public void DeletePhysical(MetadataFamily metadataFamily)
    {
        // The null-conditional lets the trace run before the null check below without throwing.
        Logger.Trace("Attempts to delete MetadataFamily with id " + metadataFamily?.Id);
        if (metadataFamily == null)
        {
            throw new ArgumentNullException(nameof(metadataFamily));
        }
        if (!metadataFamily.Id.HasValue)
        {
            throw new ArgumentException("Unable to delete MetadataFamily object with primary key = null");
        }
        // The record is reloaded from the repository, so a missing id raises DALObjectNotExists
        // and the delete receives the repository's own record rather than a mapped copy.
        var existingItem = _repository.GetById(metadataFamily.Id.Value);

        if (existingItem == null)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.DALObjectNotExists,
                "The DAL object MetadataFamily with Id " + metadataFamily.Id + " does not exist");
        }
        _repository.Delete(existingItem);
        // The entry is evicted only after the database delete returns. Clearing Id afterwards
        // marks the entity as unsaved.
        _cacheService.RemoveItem<long?, MetadataFamily>(CacheableItemKey, metadataFamily.Id);
        metadataFamily.Id = null;
    }

    ///<inheritdoc cref="IDeleteDataService{T}"/>
    public void DeletePhysical(long metadataFamilyId)
    {
        // Only Id is set on this stub, because the entity overload reads nothing else.
        var entityToDelete = new MetadataFamily { Id = metadataFamilyId };
        DeletePhysical(entityToDelete);
    }

    ///<inheritdoc cref="IDeleteDataService{T}"/>
    public void DeleteListPhysical(IList<MetadataFamily> metadataFamilys)
    {
        if (metadataFamilys == null)
        {
            throw new ArgumentNullException(nameof(metadataFamilys));
        }
        // The key check runs before the empty check. An empty list passes it and returns below
        // without logging or calling the repository.
        if (metadataFamilys.Any(e => !e.Id.HasValue))
        {
            throw new ArgumentException("Unable to delete MetadataFamily object with primary key = null");
        }
        if (!metadataFamilys.Any())
        {
            return;
        }
        Logger.Trace("Attempts to delete a list of " + metadataFamilys.Count + " metadataFamilys");

        // Unlike the single-item delete, there is no existence lookup: the mapped list goes
        // straight to DeleteList.
        var mappedList = _mapper.ReverseMapList(metadataFamilys);
        _repository.DeleteList(mappedList);
        foreach (var metadataFamily in metadataFamilys)
        {
            _cacheService.RemoveItem<long?, MetadataFamily>(CacheableItemKey, metadataFamily.Id);
            metadataFamily.Id = null;
        }

    }

    ///<inheritdoc cref="IParameterElementService{T}"/>
    public MetadataFamily GetByName(string elementName)
    {
        // Scans the cached collection and returns the first entity whose Is matches, or null when
        // none does.
        return GetAll().FirstOrDefault(d => d.Is(elementName));
    }

    ///<inheritdoc cref="IDataReadService{T}"/>
    public IEnumerable<MetadataFamily> GetAllOrdered()
    {
        // Sorts the cached collection with the shared display-order comparer and leaves the cache
        // itself unchanged.
        return GetAll().OrderBy(DefaultOrderer.DisplayOrderOrderer<MetadataFamily>());
    }

    ///<inheritdoc cref="IFindExisting{T}"/>
    public bool Exists(string label, long? currentId)
    {
        // A match on either InternalName or label, ignoring case, counts unless it belongs to
        // currentId. For example, checking "Color" for item 5 returns false when only item 5 uses
        // that name. With a null currentId, every saved match counts.
        return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase)
                                  || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
    }

    /// <summary>
    /// A single static logger serves all instances and is named after this class.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
