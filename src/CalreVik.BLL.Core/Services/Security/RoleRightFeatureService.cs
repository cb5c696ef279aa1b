/*
 * Keeps the rights that link roles to application features in a shared indexed cache, filled from
 * the repository's full list and indexed by Id. Reads and the role or feature lookups go through
 * that cache. Writes validate, store through the mapper and repository, then put the stored id on
 * the element and update or remove its cache entry, so the cache follows each change made through
 * this service. Deleting clears the element's Id.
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

namespace CalreVik.BLL.Core.Services.Security
{
    /// <summary>
    /// Cached access to the application features granted to roles.
    /// </summary>
    public class RoleRightFeatureService : IRoleRightFeatureService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly RoleRightFeaturesRecordDALToBLLMapper _mapper;
        private readonly IRoleRightFeaturesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// One key is shared by every cache call below, so GetAll, GetById and the write paths see
        /// the same collection.
        /// </summary>
        private const string CacheableItemKey = "RoleRightFeatureCollectionKey";

        public RoleRightFeatureService(
            CacheServiceIndexedList cacheService,
            IRoleRightFeaturesRecordRepository repository,
            RoleRightFeaturesRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
        }

        public IEnumerable<RoleRightFeature> GetAll()
        {
            // Passes the loader, mapper and Id selector to the cache service; the lambda is a
            // delegate, so no query runs on this line.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public RoleRightFeature GetById(long id, bool allowNonExisting = false)
        {
            // allowNonExisting defaults to false and is handed to the cache service as given.
            return _cacheService.GetItem<RoleRightFeaturesRecord, RoleRightFeature, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(RoleRightFeature element)
        {
            Logger.Trace("Attempts to save RoleRightFeature with id " + element.Id);
            // Validation errors are gathered in full before the throw, and nothing reaches the
            // repository when any exist.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The cache is updated only after the repository save, under the id read back from the
            // mapped record.
            element.Id = elementDAL.RoleRightFeatureId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<RoleRightFeature> elements)
        {
            // All elements pass validation before the first write, so an invalid one leaves the
            // whole list unsaved.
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

            // Pairs listDAL[i] with elements[i] by index, relying on ReverseMapList keeping input
            // order and count; a throw here comes after the repository save, with earlier elements
            // already holding ids and cache entries.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                if (listDAL[i].RoleRightFeatureId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                // An element that had an id keeps it; for elements with ids 4 and null stored as 4
                // and 9, they end with 4 and 9, while a stored 5 for the first throws.
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].RoleRightFeatureId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].RoleRightFeatureId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(RoleRightFeature element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(RoleRightFeature element)
        {
            Logger.Trace("Attempts to delete RoleRightFeature with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete RoleRightFeature object with primary key = null");
            }

            // Fetching the stored record first makes an unknown id fail with DoesNotExist before
            // the delete or the cache change.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object RoleRightFeature with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, RoleRightFeature>(CacheableItemKey, element.Id);
            // A null Id marks the element as unsaved, so a second delete throws ArgumentException.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            // Resolves the id through the cache with allowNonExisting false before the element
            // overload runs.
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<RoleRightFeature> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // An element without an id rejects the whole list before the empty check; an empty
            // list returns without any repository call.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete RoleRightFeature object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " RoleRightFeature");
            // The records are mapped back from the elements rather than re-read, so no per-element
            // existence check is made.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, RoleRightFeature>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        public List<RoleRightFeature> GetForRoleId(long roleId)
        {
            // Materialized, unlike the other filters, so later cache changes do not alter the
            // returned list.
            return GetAll().Where(e => e.RoleId == roleId).ToList();
        }

        public RoleRightFeature GetByRoleAndApplicationFeature(long? roleId, long? applicationFeatureId)
        {
            // Returns the first matching right in cache order, or null when none matches.
            return GetAll().FirstOrDefault(e => e.RoleId == roleId && e.ApplicationFeatureId == applicationFeatureId);
        }

        public IEnumerable<RoleRightFeature> GetForApplicationFeatureId(long applicationFeatureId)
        {
            return GetAll().Where(e => e.ApplicationFeatureId == applicationFeatureId);
        }
    }
}
