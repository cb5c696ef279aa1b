/*
 * Manages start pages through a cached collection stored under one cache key, filled from the
 * repository and mapped to business objects. Reads of all pages, by id, ordered, by name,
 * existence checks and the default page all go through that cache. Saves and deletes first
 * validate or check their input and then write through the repository. After the write they update
 * or remove the matching cache entries and the objects' Ids.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Mapping.DALToBLL.StartPages;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Abstractions.StartPages;

public class StartPageService : IStartPageService
{
    private readonly CacheServiceIndexedList _cacheService;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly StartPagesRecordDALToBLLMapper _mapper;
    private readonly IStartPagesRecordRepository _repository;
    private const string CacheableItemKey = "StartPagesCollectionKey";

    /// <summary>
    /// A reusable logger instance
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public StartPageService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IStartPagesRecordRepository repository, StartPagesRecordDALToBLLMapper mapper)
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
    }

    public StartPage GetDefaultStartPage()
    {
        // Takes the first page flagged IsDefault in cache order; when none is flagged an
        // InvalidOperation technical exception is thrown.
        var defaultStartPage = GetAll().FirstOrDefault(l => l.IsDefault);

        if (defaultStartPage == null)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "The default start page is not defined !");
        }

        return defaultStartPage;
    }

    #region Implementation of IParameterElementService<StartPage>


    public IEnumerable<StartPage> GetAll()
    {
        // Passes the cache the repository loader, the mapper and Id as the index key, so it can
        // fill the collection on demand.
        return _cacheService.GetEnumerable(CacheableItemKey,
            () => _repository.GetAll(),
            _mapper,
            e => e.Id);
    }

    /// <inheritdoc />
    public StartPage? GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // A forced reload refreshes the single cached entry from the repository only when the
        // collection is already cached; otherwise no refresh is done here and GetItem receives the
        // full repository loader.
        if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
        {
            var dalObject = _repository.GetById(id);

            if (dalObject != null)
            {
                var bllObject = _mapper.Map(dalObject);
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
            }
        }

        return _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(),
            _mapper, e => e.Id, id, allowNonExisting);
    }

    /// <inheritdoc />
    public void ClearCache()
    {
        _cacheService.Cleanup(CacheableItemKey);
    }

    /// <inheritdoc />
    public void Save(StartPage startPage)
    {
        Logger.Trace("Attempts to save StartPage with id " + startPage.Id);
        // All validation errors are gathered and thrown together in one DataValidationException
        // before anything is written.
        var errors = ValidateBeforeSave(startPage).ToList();

        if (errors.Any())
        {
            throw new DataValidationException(startPage.PrintableIdentifier, "The object can't be saved with its current values",
                errors);
        }

        var dalResult = _mapper.ReverseMap(startPage);
        _repository.Save(dalResult);
        // The record's StartPageId is copied back, so a new page receives the key the save
        // assigned before it is cached.
        startPage.Id = dalResult.StartPageId;
        _cacheService.AddOrUpdateItem(CacheableItemKey, startPage.Id, startPage);
    }

    /// <inheritdoc />
    public void SaveList(IList<StartPage> startPages)
    {
        // Every item is validated before any is saved, so one invalid page aborts the whole list
        // with nothing written.
        foreach (var startPage in startPages)
        {
            var errors = ValidateBeforeSave(startPage).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(startPage.PrintableIdentifier,
                    "The object can't be saved with its current values", errors);
            }
        }

        var dalResult = _mapper.ReverseMapList(startPages);
        _repository.SaveList(dalResult);

        // Pairs results with inputs by index, relying on ReverseMapList and SaveList keeping the
        // order; an item failing a check throws after earlier items already received their Ids and
        // cache updates.
        for (var i = 0; i < dalResult.Count; i++)
        {
            var startPage = startPages[i];
            var dalStartPage = dalResult[i];

            if (dalStartPage == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                    "Null object returned from DAL after Save");
            }

            // A zero key means no id was assigned by the save.
            if (dalStartPage.StartPageId == 0)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                    "Null id or default value id returned from DAL after Save");
            }

            // An existing page must come back with its own key; a new page (Id null) accepts
            // whatever key was assigned.
            if (startPage.Id != null && startPage.Id != dalStartPage.StartPageId)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            startPage.Id = dalStartPage.StartPageId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, startPage.Id, startPage);
        }
    }

    #region Suppression

    /// <inheritdoc />
    public IEnumerable<IEntityModelError> ValidateBeforeSave(StartPage startPage)
    {
        return startPage.Validate(_modelAnomalyFactory);
    }

    /// <inheritdoc />
    public void DeletePhysical(StartPage? startPage)
    {
        Logger.Trace("Attempts to delete StartPage with id " + startPage);

        if (startPage == null)
        {
            throw new ArgumentNullException(nameof(startPage));
        }

        if (startPage.Id == null)
        {
            throw new ArgumentException("Unable to delete StartPage object with primary key = null");
        }

        // The stored record is re-read so the repository deletes the persisted row; a missing row
        // raises MissingElementException.
        var dalObject = _repository.GetById(startPage.Id.Value);

        if (dalObject == null)
        {
            throw new MissingElementException(startPage.Id, typeof(StartPage),
                "The DAL object StartPage with Id " + startPage.Id + " does not exist");
        }

        _repository.Delete(dalObject);
        _cacheService.RemoveItem<long?, StartPage>(CacheableItemKey, startPage.Id);
        // Clearing Id marks the object as no longer persisted.
        startPage.Id = null;
    }

    /// <inheritdoc />
    public void DeleteListPhysical(IList<StartPage> startPages)
    {
        if (startPages == null)
        {
            throw new ArgumentNullException(nameof(startPages));
        }

        // The null-id check runs before the empty check and an empty list passes it, so an empty
        // list simply returns.
        if (startPages.Any(e => e.Id == null))
        {
            throw new ArgumentException("Unable to delete StartPage object with primary key = null");
        }

        if (!startPages.Any())
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + startPages.Count + " start pages");
        // Unlike the single delete, the records to delete are built by mapping the given objects
        // instead of re-reading them.
        var dalObjects = _mapper.ReverseMapList(startPages);

        _repository.DeleteList(dalObjects);

        foreach (var startPage in startPages)
        {
            _cacheService.RemoveItem<long?, StartPage>(CacheableItemKey, startPage.Id);
            startPage.Id = null;
        }
    }

    #endregion Suppression
    #endregion Implementation of IParameterElementService<StartPage>

    /// <inheritdoc />
    public IEnumerable<StartPage> GetAllOrdered()
    {
        return GetAll().OrderBy(DefaultOrderer.DisplayOrderOrderer<StartPage>());
    }

    /// <inheritdoc />
    public StartPage? GetByName(string name)
    {
        return GetAll().FirstOrDefault(f => f.Is(name));
    }

    /// <inheritdoc />
    public bool Exists(string label, long? currentId)
    {
        // Case-insensitive match on internal name or label, ignoring the item whose Id equals
        // currentId; e.g. Exists("home", 5) is false when only page 5 is named Home, while with
        // currentId null any match with a set Id counts.
        return GetAll().Any(r =>
        {
            if (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
            {
                return r.Id != currentId;
            }

            return false;
        });
    }
}
