using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Domains
{
    public class DomainGroupService : IDomainGroupService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly DomainGroupsRecordDALToBLLMapper _mapper;
        private readonly IDomainGroupsRecordRepository _repository;

        private const string CacheableItemKey = "DomainGroupsCollectionKey";

        public DomainGroupService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IDomainGroupsRecordRepository repository,
            DomainGroupsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        /// <summary>
        /// The first call loads every group from the repository and caches them keyed by Id; later
        /// calls are served from the cache until ClearCache.
        /// </summary>
        public IEnumerable<DomainGroup> GetAll()
            => _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);

        /// <summary>
        /// Attempts to return DomainGroup by id
        /// </summary>
        /// <param name="id">DomainGroup id</param>
        /// <param name="allowNonExisting">Allows return null if requested DomainGroup does not exist. 
        /// If this value is false and no DomainGroup with specified id is found in BLL cache, then
        /// EntityNotFoundException will be thrown</param>
        /// <param name="forceReload">If this value is equal to true, then DomainGroup will be forced to be reloaded from database</param>
        /// <returns>DomainGroup object</returns>
        /// <exception cref="EntityNotFoundException"></exception>
        public DomainGroup GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // Reload only when the collection is already cached; otherwise the GetItem call below
            // loads the whole list from the repository anyway, so a single fetch would be wasted.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var element = _repository.GetById(id);
                // A row missing from the database is not removed from the cache here, so GetItem
                // below can still return the cached copy.
                if (element != null)
                {
                    var blElement = _mapper.Map(element);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, blElement.Id, blElement);
                }
            }

            return _cacheService
                .GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
            => _cacheService.Cleanup(CacheableItemKey);

        /// <summary>
        /// Saves DomainGroup object in the database and recalculates its id
        /// </summary>
        /// <param name="domainGroup">Object to save</param>
        /// <exception cref="DataValidationException"></exception>
        public void Save(DomainGroup domainGroup)
        {
            // Runs before validation, so a null argument throws NullReferenceException here rather
            // than a validation error.
            Logger.Trace("Attempts to save DomainGroup with id " + domainGroup.Id);
            var errors = ValidateBeforeSave(domainGroup).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(domainGroup.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            var dalElement = _mapper.ReverseMap(domainGroup);
            _repository.Save(dalElement);
            // Copies the database-assigned id back so the caller's object and the cache key match
            // the stored row.
            domainGroup.Id = dalElement.DomainGroupId;
            // The cached entry is the caller's own instance, so later edits to it show up in the
            // cache before they are saved.
            _cacheService.AddOrUpdateItem(CacheableItemKey, domainGroup.Id, domainGroup);
        }

        /// <summary>
        /// Save a list of DomainGroup objects in an atomic way (if one fails, none is saved).
        /// Recalculates ids for all saved objects.
        /// </summary>
        /// <param name="domainGroups">list of objects to save</param>
        /// <exception cref="DataValidationException"></exception>
        public void SaveList(IList<DomainGroup> domainGroups)
        {
            // Every item is validated before anything is mapped or saved, so one invalid group
            // stops the whole list from reaching the repository.
            foreach (var domainGroup in domainGroups)
            {
                var errors = ValidateBeforeSave(domainGroup).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(domainGroup.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }

            var dalElements = _mapper.ReverseMapList(domainGroups);
            _repository.SaveList(dalElements);

            // Pairs DAL and BLL items by index, so ReverseMapList and SaveList must keep the input
            // order and count; a reordered or shortened list would assign ids to the wrong groups.
            for (var i = 0; i < dalElements.Count; i++)
            {
                var blElement = domainGroups[i];
                var dalElement = dalElements[i];

                if (dalElement == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataCorruption, "Null object returned from DAL after Save");
                }

                // An id of 0 after save means the repository did not assign a key; caching it
                // would file the group under 0.
                if (dalElement.DomainGroupId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataCorruption, "Null id or default value id returned from DAL after Save");
                }

                // A group that already had an id must come back with the same id; a new group (Id
                // null) takes whatever id the repository assigned.
                if ((blElement.Id.HasValue) && (blElement.Id != dalElement.DomainGroupId))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataCorruption, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                blElement.Id = dalElement.DomainGroupId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, blElement.Id, blElement);
            }
        }

        /// <summary>
        /// Validates a DomainGroup object before save operation
        /// </summary>
        /// <param name="domainGroup">Object to be validated</param>
        /// <returns>List of found validation anomalies</returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(DomainGroup domainGroup)
            => domainGroup.Validate(_modelAnomalyFactory);

        /// <summary>
        /// Attempts to delete DomainGroup assigned to the entity
        /// </summary>
        /// <param name="domainGroup">Model object to delete</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="MissingElementException"></exception>
        public void DeletePhysical(DomainGroup domainGroup)
        {
            Logger.Trace("Attempts to delete DomainGroup with id " + domainGroup?.Id);

            if (domainGroup == null)
            {
                throw new ArgumentNullException(nameof(domainGroup));
            }

            if (domainGroup.Id == null)
            {
                throw new ArgumentException("Unable to delete DomainGroup object with primary key = null");
            }

            // Loads the stored row first so a missing id fails with MissingElementException
            // instead of a repository error.
            var dalElement = _repository.GetById(domainGroup.Id.Value);
            if (dalElement == null)
            {
                throw new MissingElementException(domainGroup.Id, typeof(CalreVik.DAL.Model.DomainGroupsRecord), "The DAL object DomainGroup with Id " + domainGroup.Id + " does not exist");
            }

            _repository.Delete(dalElement);

            // Removes the cache entry before clearing Id, because the key is the current id;
            // clearing it first would leave the stale entry in place.
            _cacheService.RemoveItem<long?, DomainGroup>(CacheableItemKey, domainGroup.Id);
            domainGroup.Id = null;
        }

        /// <summary>
        /// Attempts to delete DomainGroup object, whose primary key is equal to DomainGroupId property of entity
        /// </summary>
        /// <param name="domainGroupId">Requested DomainGroup to delete Id</param>
        public void DeletePhysical(long domainGroupId)
        {
            // Only the id is set; the instance exists only to reuse the checks and cache removal
            // of the overload above.
            var domainGroup = new DomainGroup { Id = domainGroupId };
            this.DeletePhysical(domainGroup);
        }

        /// <summary>
        /// Attempts to delete DomainGroup objects assigned to entities in list
        /// </summary>
        /// <param name="domainGroups">List of objects to delete</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public void DeleteListPhysical(IList<DomainGroup> domainGroups)
        {
            if (domainGroups == null)
            {
                throw new ArgumentNullException(nameof(domainGroups));
            }

            // Runs before the empty check, so a list holding any item without an id throws even
            // though nothing would be deleted; an empty list returns without touching the
            // repository.
            if (domainGroups.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete DomainGroup object with primary key = null");
            }

            if (!domainGroups.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + domainGroups.Count + " domainGroups");
            var dalElements = _mapper.ReverseMapList(domainGroups);

            _repository.DeleteList(dalElements);

            // The cache is updated only after DeleteList returns, so if the repository throws,
            // every cached item stays and keeps its id.
            foreach (var domainGroup in domainGroups)
            {
                _cacheService.RemoveItem<long?, DomainGroup>(CacheableItemKey, domainGroup.Id);
                domainGroup.Id = null;
            }
        }

        /// <summary>
        /// Returns null when no group matches; the matching rule is left to DomainGroup.Is.
        /// </summary>
        public DomainGroup GetByName(string domainName)
            => GetAll().FirstOrDefault(d => d.Is(domainName));

        public IEnumerable<DomainGroup> GetAllOrdered()
            => GetAll().OrderBy(DefaultOrderer.LabelOrderer<DomainGroup>());

        /// <summary>
        /// True when another group's internal name or label matches, ignoring case; the group with
        /// currentId is skipped so it can keep its own label. Passing null for currentId checks
        /// against every group that has an id.
        /// </summary>
        public bool Exists(string label, long? currentId)
            => GetAll().Any(d => ((string.Equals(d.InternalName, label, StringComparison.OrdinalIgnoreCase))
                                  || (string.Equals(d.GetLabel(), label, StringComparison.OrdinalIgnoreCase)))
                                 && d.Id != currentId);
    }
}
