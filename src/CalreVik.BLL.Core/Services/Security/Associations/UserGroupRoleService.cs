/*
 * Keeps the role-to-user-group associations per domain in a shared indexed cache that the
 * repository fills, and keeps that cache in step on every write. Every read goes through the cache
 * service under one key, with the repository's full list as loader and Id as index; the role,
 * group and domain filters all run over that cached collection. Saves validate first, write the
 * mapped record, copy its id back and update the cache. Deletes remove the record, drop the cache
 * entry and clear the element's Id. The role and user-group services are only used to build
 * notification labels.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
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
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Security.Associations
{
    /// <summary>
    /// Cached access to the roles given to user groups, per domain.
    /// </summary>
    public class UserGroupRoleService : IUserGroupRoleService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly UserGroupRolesRecordDALToBLLMapper _mapper;
        private readonly IUserGroupRolesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;
        /// <summary>
        /// Lazy defers creating the role and user-group services until
        /// GetUserGroupRolesForNotification first reads Value.
        /// </summary>
        private readonly Lazy<IRoleService> _roleService;
        private readonly Lazy<IUserGroupService> _userGroupService;

        /// <summary>
        /// Reads, single-item updates, removals and Cleanup all use this key, so they all act on
        /// one cached collection.
        /// </summary>
        private const string CacheableItemKey = "UserGroupRoleCollectionKey";

        public UserGroupRoleService(
            CacheServiceIndexedList cacheService,
            IUserGroupRolesRecordRepository repository,
            UserGroupRolesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory,
            Lazy<IRoleService> roleService,
            Lazy<IUserGroupService> userGroupService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
            _roleService = roleService;
            _userGroupService = userGroupService;
        }

        public IEnumerable<UserGroupRole> GetAll()
        {
            // The repository lambda is only handed over as a delegate, so this line does not query
            // the repository itself.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public UserGroupRole GetById(long id, bool allowNonExisting = false)
        {
            // Uses the same loader and Id selector as GetAll, so both read the same collection;
            // allowNonExisting is passed on unchanged.
            return _cacheService.GetItem<UserGroupRolesRecord, UserGroupRole, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(UserGroupRole element)
        {
            Logger.Trace("Attempts to save UserGroupRole with id " + element.Id);
            // Every error is collected before throwing, so the exception carries all of them and
            // nothing is written.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The id is read from the mapped record after the repository save, and the cache entry
            // is keyed by that id.
            element.Id = elementDAL.UserGroupRoleId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<UserGroupRole> elements)
        {
            // Every element is validated before any write, so one invalid element stops the list
            // with nothing saved.
            foreach (var element in elements)
            {
                var modelErrors = ValidateBeforeSave(element).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.SaveList(listDAL);

            // Pairs listDAL[i] with elements[i] by position, which relies on ReverseMapList
            // keeping input order and count.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].UserGroupRoleId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // An element that had an id must get the same one back; a new element takes the
                // stored id. For ids 7 and null stored as 7 and 12, the elements end with 7 and
                // 12; a stored 8 for the first throws.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].UserGroupRoleId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].UserGroupRoleId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(UserGroupRole element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(UserGroupRole element)
        {
            Logger.Trace("Attempts to delete UserGroupRole with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete UserGroupRole object with primary key = null");
            }

            // Re-reading the record makes an id the repository no longer has fail with
            // DoesNotExist before anything changes.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object UserGroupRole with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, UserGroupRole>(CacheableItemKey, element.Id);
            // A cleared Id marks the element as not stored, so deleting it again throws
            // ArgumentException.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<UserGroupRole> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check runs before the empty check, so one element without an id rejects
            // the whole list; an empty list then returns without logging or touching the
            // repository.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete UserGroupRole object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " UserGroupRole");
            // The records are mapped back from the elements instead of being re-read, so there is
            // no per-element existence check here.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, UserGroupRole>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        public IEnumerable<UserGroupRole> GetByRoleId(long id)
        {
            return GetAll().Where(e => e.RoleId == id);
        }

        public IEnumerable<UserGroupRole> GetForUserGroup(long? userGroupId)
        {
            return GetAll().Where(e => e.UserGroupId == userGroupId);
        }

        public IEnumerable<UserGroupRole> GetForDomain(long? domainId)
        {
            return GetAll().Where(e => e.DomainId == domainId);
        }

        /// <summary>
        /// Keeps the first of the entries that give the same role to the same group on the same
        /// domain.
        /// </summary>
        public List<UserGroupRole> RemoveDuplicatesUserGroupRoles(List<UserGroupRole> userGroupRoles)
        {
            // The anonymous-type key compares the three ids by value, and GroupBy keeps input
            // order, so First is the earliest entry. For [A(group 1, role 2, domain 3), B(1, 2,
            // 3), C(1, 2, no domain)] the result is [A, C].
            return userGroupRoles.GroupBy(e => new { e.UserGroupId, e.RoleId, e.DomainId }).Select(g => g.First()).ToList();
        }

        /// <summary>
        /// (role label, user group label) of each entry.
        /// </summary>
        public IEnumerable<Tuple<string, string>> GetUserGroupRolesForNotification(List<UserGroupRole> userGroupRoles)
        {
            // The Select is deferred, so both label lookups run for every entry each time the
            // result is enumerated.
            return userGroupRoles.Select(e => Tuple.Create(_roleService.Value.GetById(e.RoleId).GetLabel(), _userGroupService.Value.GetById(e.UserGroupId).GetLabel()));
        }
    }
}
