/*
 * Business-layer service for metadata subscriptions that reads and writes DAL records through the
 * repository and converts between DAL and BLL objects with the injected mapper. Reads map
 * repository results to entities, but the HashSet and per-user lookups load every record and
 * filter in memory. Saves validate each entity first, write through the repository, then copy the
 * DAL key back onto the entity. Deletes require an Id and clear it afterwards, so the entity
 * reports IsNew again.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Meta;

public class MetadataSubscriptionService : IMetadataSubscriptionService
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();


    private readonly MetadataSubscriptionsRecordDALToBLLMapper _mapper;
    private readonly IMetadataSubscriptionsRecordRepository _repository;

    /// <summary>
    /// Passed to each entity's Validate; if it is null, listing the validation errors throws
    /// NullReferenceException.
    /// </summary>
    private readonly IEntityModelErrorFactory? _modelAnomalyFactory;

    public MetadataSubscriptionService(
        IMetadataSubscriptionsRecordRepository repository, MetadataSubscriptionsRecordDALToBLLMapper mapper,
        IEntityModelErrorFactory? modelAnomalyFactory)
    {
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
    }


    #region List of objects

    public IEnumerable<MetadataSubscription> GetAll() =>
        _mapper.MapList(_repository.GetAll());

    #endregion

    /// <summary>
    ///     Gets a metadataSubscription by its id
    /// </summary>
    public MetadataSubscription? GetById(long id, bool allowNonExisting = true)
    {
        // A missing record returns null when allowNonExisting is true, which is the default; with
        // false it throws TechnicalException with DataNotFound.
        var dalObject = _repository.GetById(id);

        if (dalObject == null)
        {
            if (allowNonExisting)
                return null;
            throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotFound,
                $"The MetadataSubscription entity with id {id} does not exists");
        }

        return _mapper.Map(dalObject);
    }


    public bool Exists(long userId, long metadataId) =>
        _repository.Any(e => e.MetadataId == metadataId && e.UserId == userId);

    /// <summary>
    /// Gets a metadataSubscription by its values
    /// </summary>
    public MetadataSubscription? GetByValues(long userId, long metadataId)
    {
        var dalObject = _repository.GetFirst(e => e.MetadataId == metadataId && e.UserId == userId);

        return dalObject == null ? null : _mapper.Map(dalObject);
    }


    public IEnumerable<MetadataSubscription> GetByMetadata(long metadataId)
    {
        PaginationCriteria? criteria = null;
        var dalObjects = _repository.GetList(e => e.MetadataId == metadataId, criteria);
        return _mapper.MapList(dalObjects);
    }
    
    /// <summary>
    /// Loads every subscription and filters in memory, so the cost grows with the number of stored
    /// records rather than with the size of the set.
    /// </summary>
    public IEnumerable<MetadataSubscription> GetByMetadata(HashSet<long> metadataIds) =>
        GetAll().Where(m => metadataIds.Contains(m.MetadataId!.Value));
    
    public IEnumerable<MetadataSubscription> GetForUser(long userId) =>
        GetAll().Where(ms => ms.UserId == userId);


    #region Save

    public void Save(MetadataSubscription metadataSubscription)
    {
        Logger.Trace($"Attempts to save MetadataSubscription with id {metadataSubscription.Id}");

        // ToList runs the lazy Validate iterator once, before any mapping or repository call; any
        // error throws DataValidationException and nothing is written.
        var errors = ValidateBeforeSave(metadataSubscription).ToList();
        if (errors.Any())
            throw new DataValidationException(metadataSubscription.PrintableIdentifier,
                "The object can't be saved with its current values", errors);

        var dalObject = _mapper.ReverseMap(metadataSubscription);
        _repository.Save(dalObject);

        // Copies back whatever key the repository left on the DAL object, so a new entity gets its
        // Id after the call.
        metadataSubscription.Id = dalObject.MetadataSubscriptionId;
    }

    public void SaveList(IList<MetadataSubscription> metadataSubscriptions)
    {
        // Every entity is validated before any is mapped, so one invalid item stops the whole
        // batch before the repository is called.
        foreach (var metadataSubscription in metadataSubscriptions)
        {
            var errors = ValidateBeforeSave(metadataSubscription).ToList();
            if (errors.Any())
                throw new DataValidationException(metadataSubscription.PrintableIdentifier,
                    "The object can't be saved with its current values", errors);
        }

        var dalObjects = _mapper.ReverseMapList(metadataSubscriptions);
        _repository.SaveList(dalObjects);

        // Relies on dalObjects keeping the same order as the input list, since item i takes its
        // key from dalObjects[i]. A null object or a key of 0 throws. An item that already had Id
        // 5 but came back with key 7 throws an id mismatch, while items with a null Id simply take
        // the returned key.
        for (var i = 0; i < dalObjects.Count; i++)
        {
            var dalObject = dalObjects[i];
            if (dalObject == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataError,
                    "Null object returned from DAL after Save");
            if (dalObject.MetadataSubscriptionId == 0)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataError,
                    "Null id or default value id returned from DAL after Save");
            if (metadataSubscriptions[i].Id != null &&
                metadataSubscriptions[i].Id != dalObject.MetadataSubscriptionId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataError,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            metadataSubscriptions[i].Id = dalObject.MetadataSubscriptionId;
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataSubscription metadataSubscription) =>
        metadataSubscription.Validate(_modelAnomalyFactory);

    #endregion

    #region Delete

    public void DeletePhysical(MetadataSubscription metadataSubscription)
    {
        // The log uses ?. because it runs before the null check below.
        Logger.Trace($"Attempts to delete MetadataSubscription with id {metadataSubscription?.Id}");
        if (metadataSubscription == null) throw new ArgumentNullException(nameof(metadataSubscription));
        if (metadataSubscription.Id == null)
            throw new ArgumentException("Unable to delete MetadataSubscription object with primary key = null");
        // Loads the record first, so an Id with no stored record throws TechnicalException
        // DataNotFound instead of reaching Delete.
        var dalObject = _repository.GetById(metadataSubscription.Id.Value);

        if (dalObject == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotFound,
                $"The DAL object MetadataSubscription with Id {metadataSubscription.Id} does not exist");

        _repository.Delete(dalObject);

        // Clearing Id makes IsNew true, marking the entity as no longer stored.
        metadataSubscription.Id = null;
    }

    public void DeletePhysical(long metadataSubscriptionId)
    {
        // Builds an entity that holds only the Id and reuses the entity overload, so the same
        // existence check applies.
        var metadataSubscription = new MetadataSubscription { Id = metadataSubscriptionId };
        DeletePhysical(metadataSubscription);
    }


    public void DeleteListPhysical(IList<MetadataSubscription> metadataSubscriptions)
    {
        if (metadataSubscriptions == null) throw new ArgumentNullException(nameof(metadataSubscriptions));
        // All Ids are checked before anything is deleted, so one null Id rejects the whole list.
        if (metadataSubscriptions.Any(e => !e.Id.HasValue))
            throw new ArgumentException("Unable to delete MetadataSubscription object with primary key = null");
        if (!metadataSubscriptions.Any()) return;

        Logger.Trace($"Attempts to delete a list of {metadataSubscriptions.Count} metadataSubscriptions");
        // Unlike the single delete, records are not loaded first; the entities are mapped straight
        // to DAL objects and passed to DeleteList.
        var dalObjects = _mapper.ReverseMapList(metadataSubscriptions);
        _repository.DeleteList(dalObjects);

        foreach (var metadataSubscription in metadataSubscriptions)
            metadataSubscription.Id = null;
    }

    #endregion
}
