/*
 * Manages role-right metadata entries. Reads go through a cache collection under one fixed key,
 * and the cache is given the repository loader, the record mapper and an Id key selector. Single
 * and list saves validate first, then write through the repository, then copy the
 * repository-assigned ids back and update the cache. Deletes remove rows through the repository,
 * drop the cache entries and set each entity's Id to null. The field and role lookups filter the
 * full cached set returned by GetAll.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.DAL.Model;
using CalreVik.Framework.Exceptions.Technical;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using NLog;

namespace CalreVik.BLL.Core.Services.Security
{
	public class RoleRightMetadataService : IRoleRightMetadataService
    {
        private readonly CacheServiceIndexedList _cacheService;

        /// <summary>
        /// Every read, write and ClearCache uses this one key, so they all share the same cached
        /// collection.
        /// </summary>
        private const string CacheableItemKey = "RoleRightMetadatasCollectionKey";

        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        private readonly RoleRightMetadataRecordDALToBLLMapper _mapper;

        private readonly IRoleRightMetadataRecordRepository _repository;

        private readonly static ILogger Logger = LogManager.GetCurrentClassLogger();

        public RoleRightMetadataService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IRoleRightMetadataRecordRepository repository, RoleRightMetadataRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;

            _repository = repository;

            _mapper = mapper;

            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<RoleRightMetadata> GetAll()
        {
            // The cache receives the repository loader, the mapper and Id as the index key; this
            // method does no loading or mapping itself.
            return _cacheService.GetEnumerable<RoleRightMetadataRecord, RoleRightMetadata, long?>(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
        }

        public RoleRightMetadata GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // A forced reload only refreshes when the collection is already cached; otherwise the
            // lookup below supplies the item with no refresh here.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                RoleRightMetadataRecord record = _repository.GetById(id);
                // A record missing from the repository leaves the cache as it is, so the lookup
                // below still answers from the cache.
                if (record != null)
                {
                    RoleRightMetadata roleRightMetadataReloadedFromDatabase = _mapper.Map(record);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, roleRightMetadataReloadedFromDatabase.Id, roleRightMetadataReloadedFromDatabase);
                }
            }
            // allowNonExisting is passed to the cache, which decides what an unknown id yields.
            return _cacheService.GetItem<RoleRightMetadataRecord, RoleRightMetadata, long?>(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(RoleRightMetadata roleRightMetadata)
        {
            // Id can still be null here for an entity that has never been stored.
            Logger.Trace("Attempts to save RoleRightMetadata with id " + roleRightMetadata.Id);
            // ToList runs the validation once, so the Any check and the exception see the same
            // errors.
            List<IEntityModelError> errors = ValidateBeforeSave(roleRightMetadata).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(roleRightMetadata.PrintableIdentifier, $"The object can't be saved with its current values", errors);
            }
            var recordToSave = _mapper.ReverseMap(roleRightMetadata);
            _repository.Save(recordToSave);
            // The repository sets the record's key during Save; copying it back makes the cache
            // key match the stored row, e.g. a new entity with Id null gets 42 and is cached under
            // 42.
            roleRightMetadata.Id = recordToSave.RoleRightMetadataId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, roleRightMetadata.Id, roleRightMetadata);
        }

        public void SaveList(IList<RoleRightMetadata> roleRightMetadatas)
        {
            // Every item is validated before any write, so one invalid item stops the whole list
            // before the repository is called.
            foreach (RoleRightMetadata roleRightMetadata in roleRightMetadatas)
            {
                List<IEntityModelError> errors = ValidateBeforeSave(roleRightMetadata).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(roleRightMetadata.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }
            List<RoleRightMetadataRecord> recordsToSave = _mapper.ReverseMapList(roleRightMetadatas);
            _repository.SaveList(recordsToSave);
            // Ids are matched back by position, which assumes the saved records stay in the same
            // order as the input list.
            for (int i = 0; i < recordsToSave.Count; i++)
            {
                RoleRightMetadata item = roleRightMetadatas[i];
                RoleRightMetadataRecord recordFromDAL = recordsToSave[i];
                if (recordFromDAL == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ErrorNullObjectReturnedFromDataAccess, "Null object returned from DAL after Save");
                }
                // A zero key is treated as no id assigned by the save.
                if (recordFromDAL.RoleRightMetadataId == 0L)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ErrorNullObjectReturnedFromDataAccess, "Null id or default value id returned from DAL after Save");
                }
                // An item that already had an id must keep it: Id 7 against a stored key of 8
                // throws, and items earlier in the loop are already updated and cached by then.
                if (item.Id.HasValue && (long)item.Id != recordFromDAL.RoleRightMetadataId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ErrorNullObjectReturnedFromDataAccess, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                item.Id = recordFromDAL.RoleRightMetadataId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, item.Id, item);
            }
        }

        /// <summary>
        /// Validation rules live on the entity; this method only supplies the error factory.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(RoleRightMetadata roleRightMetadata)
        {
            return roleRightMetadata.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(RoleRightMetadata roleRightMetadata)
        {
            // The null-conditional keeps this log call from throwing before the explicit null
            // check below.
            Logger.Trace("Attempts to delete RoleRightMetadata with id " + roleRightMetadata?.Id);
            if (roleRightMetadata == null)
            {
                throw new ArgumentNullException("roleRightMetadata");
            }
            if (!roleRightMetadata.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete RoleRightMetadata object with primary key = null");
            }
            // Loading the stored record first makes an unknown id raise a TechnicalException, and
            // the repository deletes the loaded record rather than a mapped copy.
            RoleRightMetadataRecord roleRightMetadataFromDAL = _repository.GetById(roleRightMetadata.Id.Value);
            if (roleRightMetadataFromDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ErrorValueNotFound, "The DAL object RoleRightMetadata with Id " + roleRightMetadata.Id + " does not exist");
            }
            _repository.Delete(roleRightMetadataFromDAL);
            _cacheService.RemoveItem<long?, RoleRightMetadata>(CacheableItemKey, roleRightMetadata.Id);
            // A null Id marks the entity as no longer stored, so a later Save treats it as new.
            roleRightMetadata.Id = null;
        }

        public void DeletePhysical(long roleRightMetadataId)
        {
            // A shell entity with only the Id is enough, since the overload below uses only Id to
            // find the stored record.
            RoleRightMetadata roleRightMetadata = new RoleRightMetadata { Id = roleRightMetadataId };
            DeletePhysical(roleRightMetadata);
        }

        public void DeleteListPhysical(IList<RoleRightMetadata> roleRightMetadatas)
        {
            if (roleRightMetadatas == null)
            {
                throw new ArgumentNullException("roleRightMetadatas");
            }
            // The null-Id check runs before the empty check. An empty list returns without logging
            // or repository calls, and unlike the single delete, no existence check is made before
            // DeleteList.
            if (roleRightMetadatas.Any((RoleRightMetadata e) => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete RoleRightMetadata object with primary key = null");
            }
            if (!roleRightMetadatas.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + roleRightMetadatas.Count + " roleRightMetadatas");
            List<RoleRightMetadataRecord> recordsToDelete = _mapper.ReverseMapList(roleRightMetadatas);
            _repository.DeleteList(recordsToDelete);
            foreach (RoleRightMetadata item in roleRightMetadatas)
            {
                _cacheService.RemoveItem<long?, RoleRightMetadata>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }

        public RoleRightMetadata GetForFieldCategoryMetadataTypeAndRole(FieldCategory fieldCategory, MetadataType metadataType, Role role)
        {
            // Scans the whole cached set and returns the first entry matching all three ids, or
            // null when none matches.
            return GetAll().FirstOrDefault((RoleRightMetadata r) => r.FieldCategoryId == fieldCategory.Id && r.MetadataTypeId == metadataType.Id && r.RoleId == role.Id);
        }

        public IEnumerable<RoleRightMetadata> GetForRoleId(long roleId)
        {
            // Where is lazy, so the filter runs only when the caller enumerates the result.
            return GetAll().Where((RoleRightMetadata rrm) => rrm.RoleId == roleId);
        }

        public IEnumerable<RoleRightMetadata> GetForFieldCategoryId(long fieldCategoryId)
        {
            // Matches only on the field category id, so entries for every role and metadata type
            // in that category are returned.
            return GetAll().Where((RoleRightMetadata rrm) => rrm.FieldCategoryId == fieldCategoryId);
        }
    }
}
