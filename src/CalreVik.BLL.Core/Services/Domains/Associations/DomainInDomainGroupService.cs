/*
 * Manages the records that link a domain to a domain group. Reads go through an indexed cache
 * under one key: the cache service gets the repository's GetAll as its source, the mapper, and the
 * record Id as the index. Saves validate each item, reverse-map it to a DAL record, persist it,
 * copy the stored id back and refresh the cache entry. Deletes remove the repository row, then the
 * cache entry, then clear the item's Id. The query helpers at the end all filter GetAll to find
 * the groups that hold a domain and the other domains in those groups.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Domains.Associations;

public class DomainInDomainGroupService : IDomainInDomainGroupService
{
    private readonly CacheServiceIndexedList _cacheService;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly DomainInDomainGroupsRecordDALToBLLMapper _mapper;
    private readonly IDomainInDomainGroupsRecordRepository _repository;
    /// <summary>
    /// Every cache call in this class uses this key, so ClearCache drops the whole cached
    /// collection at once.
    /// </summary>
    private const string CacheableItemKey = "DomainInDomainGroupsCollectionKey";
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public DomainInDomainGroupService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory,
        IDomainInDomainGroupsRecordRepository repository, DomainInDomainGroupsRecordDALToBLLMapper mapper)
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
    }

    public IEnumerable<DomainInDomainGroup> GetAll()
    {
        // The repository's GetAll and the mapper are passed as the source the cache service loads
        // from, with Id as the index.
        return _cacheService.GetEnumerable(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id);
    }

    public DomainInDomainGroup GetById(long id, bool allowNonExisting = false)
    {
        return _cacheService.GetItem(CacheableItemKey, _repository.GetAll, _mapper, e => e.Id, id, allowNonExisting);
    }

    public void ClearCache()
    {
        _cacheService.Cleanup(CacheableItemKey);
    }


    public void Save(DomainInDomainGroup domainInDomainGroup)
    {
        Logger.Trace("Attempts to save DomainInDomainGroup with id " + domainInDomainGroup.Id);

        // ToList runs validation once, so the Any check and the exception share the same error
        // list.
        var modelErrors = ValidateBeforeSave(domainInDomainGroup).ToList();
        if (modelErrors.Any())
        {
            throw new DataValidationException(domainInDomainGroup.PrintableIdentifier,
                "The object can't be saved with its current values", modelErrors);
        }

        var dalDomainInDomainGroup = _mapper.ReverseMap(domainInDomainGroup);
        _repository.Save(dalDomainInDomainGroup);
        // The id comes from the DAL record after saving, so a new item has its id before it is
        // cached under that id.
        domainInDomainGroup.Id = dalDomainInDomainGroup.DomainInDomainGroupsId;
        _cacheService.AddOrUpdateItem(CacheableItemKey, domainInDomainGroup.Id, domainInDomainGroup);
    }

    public void SaveList(IList<DomainInDomainGroup> domainInDomainGroups)
    {
        // Every item is validated before any mapping or saving, so one invalid item stops the
        // whole list before the repository is called.
        foreach (var domainInDomainGroup in domainInDomainGroups)
        {
            var modelErrors = ValidateBeforeSave(domainInDomainGroup).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(domainInDomainGroup.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }
        }

        var dalDomainInDomainGroupList = _mapper.ReverseMapList(domainInDomainGroups);
        _repository.SaveList(dalDomainInDomainGroupList);

        // BLL and DAL items are paired by index, so this relies on ReverseMapList and SaveList
        // keeping order and count.
        for (var i = 0; i < dalDomainInDomainGroupList.Count; i++)
        {
            var bllDomainInDomainGroup = domainInDomainGroups[i];
            var dalDomainInDomainGroup = dalDomainInDomainGroupList[i];

            if (dalDomainInDomainGroup == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.Diff,
                    "Null object returned from DAL after Save");
            // A zero id counts as unassigned and is reported as a failed save.
            if (dalDomainInDomainGroup.DomainInDomainGroupsId == 0)
                throw new TechnicalException(TechnicalExceptionCodesEnum.Diff,
                    "Null id or default value id returned from DAL after Save");

            // Items that already had an Id must keep it; items with a null Id take the id the DAL
            // assigned.
            if (bllDomainInDomainGroup.Id != null &&
                bllDomainInDomainGroup.Id != dalDomainInDomainGroup.DomainInDomainGroupsId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.Diff,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            bllDomainInDomainGroup.Id = dalDomainInDomainGroup.DomainInDomainGroupsId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, bllDomainInDomainGroup.Id, bllDomainInDomainGroup);
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(DomainInDomainGroup domainInDomainGroup)
    {
        return domainInDomainGroup.Validate(_modelAnomalyFactory);
    }


    public void DeletePhysical(DomainInDomainGroup domainInDomainGroup)
    {
        Logger.Trace("Attempts to delete DomainInDomainGroup with id " + domainInDomainGroup?.Id);

        if (domainInDomainGroup == null)
            throw new ArgumentNullException(nameof(domainInDomainGroup));
        if (domainInDomainGroup.Id == null)
            throw new ArgumentException("Unable to delete DomainInDomainGroup object with primary key = null");
        // The row is read again by id, so a record that is already gone raises AlreadyDeleted
        // instead of a silent delete.
        var dalDomainInDomainGroup = _repository.GetById(domainInDomainGroup.Id.Value);
        if (dalDomainInDomainGroup == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.AlreadyDeleted,
                "The DAL object DomainInDomainGroup with Id " + domainInDomainGroup.Id + " does not exist");
        _repository.Delete(dalDomainInDomainGroup);
        // The cache entry is removed only after the repository delete succeeds; if Delete throws,
        // the entry stays cached.
        _cacheService.RemoveItem<long?, DomainInDomainGroup>(CacheableItemKey, domainInDomainGroup.Id);
        // Clearing the Id marks the object as no longer stored; a second delete of it throws
        // ArgumentException.
        domainInDomainGroup.Id = null;
    }

    public void DeleteListPhysical(IList<DomainInDomainGroup> domainInDomainGroups)
    {
        if (domainInDomainGroups == null)
            throw new ArgumentNullException(nameof(domainInDomainGroups));
        // The null-id check runs before the empty check, and an empty list returns without logging
        // or touching the repository.
        if (domainInDomainGroups.Any(e => !e.Id.HasValue))
            throw new ArgumentException("Unable to delete DomainInDomainGroup object with primary key = null");
        if (!domainInDomainGroups.Any())
            return;
        Logger.Trace("Attempts to delete a list of " + domainInDomainGroups.Count + " domainInDomainGroups");
        // Unlike DeletePhysical, the mapped objects are deleted directly, with no re-read to
        // detect rows already gone.
        var dalDomainInDomainGroups = _mapper.ReverseMapList(domainInDomainGroups);
        _repository.DeleteList(dalDomainInDomainGroups);

        foreach (var record in domainInDomainGroups)
        {
            _cacheService.RemoveItem<long?, DomainInDomainGroup>(CacheableItemKey, record.Id);
            record.Id = null;
        }
    }

    public IEnumerable<DomainInDomainGroup> GetDomainAssociationsForDomainId(long domainId)
    {
        // Filters the full cached list on every call, so each lookup scans all associations.
        return GetAll().Where(didg => didg.DomainId == domainId);
    }

    public IEnumerable<Domain> GetDomainsIn(DomainGroup domainGroup)
    {
        // Groups are matched by Id, not by reference.
        return GetAll().Where(didg => didg.DomainGroup.Id == domainGroup.Id).Select(d => d.Domain);
    }

    public List<long> GetAllDomainsAcrossDomainGroups(long domainId)
    {
        // For example, domain 5 in group A (holding 5 and 7) and group B (holding 7 and 9) gives
        // [5, 7, 9], with 5 always first.
        var res = new List<long> { domainId };
        var domainGroups = GetDomainAssociationsForDomainId(domainId).Select(didg => didg.DomainGroup);
        // Assumes every linked Domain has an Id; a null Id throws when the list is built.
        res.AddRange(domainGroups.SelectMany(GetDomainsIn).Distinct().Select(d => d.Id!.Value));
        return res.Distinct().ToList();
    }

    /// <summary>
    ///     Returns only the DomainGroups containing a domain having the given domainId.
    /// </summary>
    /// <returns>A Dictionary of DomainGroups and Domain linked</returns>
    public Dictionary<DomainGroup, List<Domain>> GetDomainGroupsWithDomainForDomain(long domainId)
    {
        // If two associations for this domain give equal DomainGroup keys, Add throws
        // ArgumentException.
        var res = new Dictionary<DomainGroup, List<Domain>>();
        foreach (var domainGroup in GetDomainAssociationsForDomainId(domainId).Select(didg => didg.DomainGroup))
        {
            res.Add(domainGroup, GetDomainsIn(domainGroup).ToList());
        }

        return res;
    }
}
