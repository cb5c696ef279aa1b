/*
 * Holds the rights that say which roles may run which workflow transitions, in a shared indexed
 * cache filled from the repository's full list and indexed by Id. Reads and the transition and
 * role lookups all filter that cached collection; GetById can refresh one cached record from the
 * repository first. Writes validate, store through the mapper and repository, then copy the stored
 * id back and update or remove the cache entry. MergeListRoles builds on GetByTransitionId,
 * SaveList and DeleteListPhysical to make a transition's rights match a given role list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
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

namespace CalreVik.BLL.Core.Services.Workflows
{
    /// <summary>
    /// Cached access to the roles allowed to run the transitions.
    /// </summary>
    public class RoleRightWorkflowTransitionService : IRoleRightWorkflowTransitionService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly RoleRightWorkflowTransitionsRecordDALToBLLMapper _mapper;
        private readonly IRoleRightWorkflowTransitionsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Every cache call uses this key, so the refresh in GetById and the write paths act on the
        /// collection GetAll reads.
        /// </summary>
        private const string CacheableItemKey = "RoleRightWorkflowTransitionCollectionKey";

        public RoleRightWorkflowTransitionService(
            CacheServiceIndexedList cacheService,
            IRoleRightWorkflowTransitionsRecordRepository repository,
            RoleRightWorkflowTransitionsRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        public IEnumerable<RoleRightWorkflowTransition> GetAll()
        {
            // The repository lambda is only a loader delegate handed to the cache service, so no
            // query runs on this line.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public RoleRightWorkflowTransition GetById(long id, bool allowNonExisting = true, bool forceReload = false)
        {
            // The refresh runs only when the collection is already cached; if the record is gone
            // from the repository, the cached entry is left as it was.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var itemBLL = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, itemBLL.Id, itemBLL);
                }
            }

            // allowNonExisting defaults to true and is passed on as given; DeletePhysical(long)
            // passes false.
            return _cacheService.GetItem<RoleRightWorkflowTransitionsRecord, RoleRightWorkflowTransition, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(RoleRightWorkflowTransition element)
        {
            Logger.Trace("Attempts to save RoleRightWorkflowTransition with id " + element.Id);
            // Errors are gathered in full before the throw, and nothing reaches the repository
            // when any exist.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The cache entry is keyed by the id read back from the mapped record after the save.
            element.Id = elementDAL.RoleRightWorkflowTransitionsId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<RoleRightWorkflowTransition> elements)
        {
            // All rights are validated before the first write, so one invalid right leaves the
            // list unsaved.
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

            // Pairs listDAL[i] with elements[i] by position, relying on ReverseMapList keeping
            // order and count; a throw here comes after the repository save, with earlier rights
            // already cached.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].RoleRightWorkflowTransitionsId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // A right that had an id must keep it: ids 2 and null stored as 2 and 15 leave the
                // rights with 2 and 15, while a stored 3 for the first throws.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].RoleRightWorkflowTransitionsId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].RoleRightWorkflowTransitionsId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(RoleRightWorkflowTransition element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(RoleRightWorkflowTransition element)
        {
            Logger.Trace("Attempts to delete RoleRightWorkflowTransition with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete RoleRightWorkflowTransition object with primary key = null");
            }

            // Re-reading the record makes an unknown id fail with DoesNotExist before any change.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object RoleRightWorkflowTransition with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, RoleRightWorkflowTransition>(CacheableItemKey, element.Id);
            // A null Id marks the element as unsaved, so deleting it again throws
            // ArgumentException.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<RoleRightWorkflowTransition> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check precedes the empty check; an empty list returns without touching
            // the repository.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete RoleRightWorkflowTransition object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " RoleRightWorkflowTransition");
            // Records are mapped back from the elements rather than re-read, so no per-element
            // existence check is made.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, RoleRightWorkflowTransition>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        public IEnumerable<RoleRightWorkflowTransition> GetByTransitionId(long transitionId, bool onlyAllowed = false)
        {
            // With onlyAllowed false every right of the transition is returned, whatever its
            // AllowExecution.
            return GetAll().Where(e => e.TransitionId == transitionId && (!onlyAllowed || e.AllowExecution));
        }

        public IEnumerable<RoleRightWorkflowTransition> GetByTransitionsIds(List<long> transitionsIds, bool onlyAllowed = false)
        {
            // Rights without a TransitionId never match.
            return GetAll().Where(e => e.TransitionId.HasValue && transitionsIds.Contains(e.TransitionId.Value) && (!onlyAllowed || e.AllowExecution));
        }

        /// <summary>
        /// Makes the roles allowed on the transition those of rolesIds: missing rights are added
        /// as allowed, rights of other roles are deleted. A null list changes nothing.
        /// </summary>
        public void MergeListRoles(long transitionId, IList<long> rolesIds)
        {
            if (rolesIds == null) return;
            // Captured before any save, so rights added below cannot end up in the removed list.
            var rights = GetByTransitionId(transitionId).ToList();
            // For existing rights of roles 1 and 2 and rolesIds [2, 3], role 3 is added with
            // AllowExecution true, role 1's right is removed, and role 2's right is left as it is,
            // even if it does not allow execution. A role listed twice and not yet present is
            // added twice, since rights is not refreshed while the list is built.
            var added = rolesIds
                .Where(roleId => !rights.Any(r => r.RoleId == roleId))
                .Select(roleId => new RoleRightWorkflowTransition { TransitionId = transitionId, RoleId = roleId, AllowExecution = true })
                .ToList();
            // Adding runs before removing; an empty rolesIds list removes every right of the
            // transition.
            SaveList(added);
            var removed = rights.Where(r => !rolesIds.Contains(r.RoleId.Value)).ToList();
            DeleteListPhysical(removed);
        }

        public IEnumerable<RoleRightWorkflowTransition> GetByRoleId(long roleId)
        {
            return GetAll().Where(e => e.RoleId == roleId);
        }

        public IEnumerable<RoleRightWorkflowTransition> GetByRoleIds(List<long> roleIds)
        {
            // Rights without a RoleId never match.
            return GetAll().Where(e => e.RoleId.HasValue && roleIds.Contains(e.RoleId.Value));
        }
    }
}
