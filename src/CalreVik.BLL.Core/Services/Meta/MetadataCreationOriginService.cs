/*
 * Provides cached reads, validated saves and hard deletes for metadata creation origins. Reads go
 * through one cache collection under a fixed key; the cache service is given a loader that reads
 * the whole table, the mapper, and the Id as the index. Saves validate first, write through the
 * repository and copy the stored id back onto the business object. Saves then update that one
 * cache entry, and deletes remove it, so the cached list stays in step without a full reload. Name
 * lookup, label-existence checks and ordering all run over the full list returned by GetAll.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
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

namespace CalreVik.BLL.Core.Services.Meta
{
    public class MetadataCreationOriginService : IMetadataCreationOriginService
    {
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly MetadataCreationOriginsRecordDALToBLLMapper _mapper;
        private readonly IMetadataCreationOriginsRecordRepository _repository;

        /// <summary>
        /// Every method uses this single key, so ClearCache, saves and deletes act on the same
        /// collection that GetAll and GetById read.
        /// </summary>
        private const string CacheableItemKey = "MetadataCreationOriginsCollectionKey";

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataCreationOriginService(CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IMetadataCreationOriginsRecordRepository repository,
            MetadataCreationOriginsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<MetadataCreationOrigin> GetAll()
        {
            // The loader reads every row, and each record is mapped and indexed by its Id, so
            // lookups by id work on the same cached set.
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        public MetadataCreationOrigin GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The single-row refresh only runs when the collection already exists; otherwise the
            // GetItem call below builds the collection from the full table anyway. If the
            // repository finds no row, nothing is changed in the cache.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                MetadataCreationOriginsRecord record = _repository.GetById(id);
                if (record != null)
                {
                    MetadataCreationOrigin metadataCreationOrigin = _mapper.Map(record);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, metadataCreationOrigin.Id, metadataCreationOrigin);
                }
            }
            // allowNonExisting is passed straight to the cache service, which decides what a
            // missing id yields.
            MetadataCreationOrigin result = _cacheService.GetItem(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting
            );
            return result;
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(MetadataCreationOrigin metadataCreationOrigin)
        {
            Logger.Trace("Attempts to save MetadataCreationOrigin with id " + metadataCreationOrigin.Id);
            // Validation runs before mapping, so no record is built or written for an invalid
            // object, and all errors are thrown together in one DataValidationException.
            List<IEntityModelError> errors = ValidateBeforeSave(metadataCreationOrigin).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(
                    metadataCreationOrigin.PrintableIdentifier,
                    "The object can't be saved with its current values",
                    errors);
            }
            MetadataCreationOriginsRecord record = _mapper.ReverseMap(metadataCreationOrigin);
            _repository.Save(record);
            // The id is read back from the record after saving, so a new object whose Id was null
            // is cached under its stored key. Without this step it would be cached under a null
            // key.
            metadataCreationOrigin.Id = record.MetadataCreationOriginId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, metadataCreationOrigin.Id, metadataCreationOrigin);
        }

        public void SaveList(IList<MetadataCreationOrigin> metadataCreationOrigins)
        {
            // Every item is validated before anything is written, so one invalid item aborts the
            // whole list with nothing persisted.
            foreach (MetadataCreationOrigin item in metadataCreationOrigins)
            {
                List<IEntityModelError> errors = ValidateBeforeSave(item).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(
                        item.PrintableIdentifier,
                        "The object can't be saved with its current values",
                        errors);
                }
            }

            List<MetadataCreationOriginsRecord> records = _mapper.ReverseMapList(metadataCreationOrigins);
            _repository.SaveList(records);
            // Records are paired with business objects by position, which relies on ReverseMapList
            // and SaveList keeping the input order and count. For example, item 0 with Id null
            // takes records[0]'s new id. Item 1 with Id 5 must come back with id 5, or an
            // exception is thrown. Items before the failing index have already been given ids and
            // cached.
            for (int i = 0; i < records.Count; i++)
            {
                MetadataCreationOrigin metadataCreationOrigin = metadataCreationOrigins[i];
                MetadataCreationOriginsRecord metadataCreationOriginRECORD = records[i];
                if (metadataCreationOriginRECORD == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DAL_MAPPER_ERROR, "Null object returned from DAL after Save");
                }

                // An id of 0 is taken to mean the repository assigned no key.
                if (metadataCreationOriginRECORD.MetadataCreationOriginId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DAL_MAPPER_ERROR, "Null id or default value id returned from DAL after Save");
                }

                if (metadataCreationOrigin.Id.HasValue && metadataCreationOrigin.Id != metadataCreationOriginRECORD.MetadataCreationOriginId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DAL_MAPPER_ERROR, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                metadataCreationOrigin.Id = metadataCreationOriginRECORD.MetadataCreationOriginId;

                _cacheService.AddOrUpdateItem(CacheableItemKey, metadataCreationOrigin.Id, metadataCreationOrigin);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataCreationOrigin metadataCreationOrigin)
        {
            return metadataCreationOrigin.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// No cascaded childs dependency deletion logic on purpose (need hard delete)
        /// Controller must handle properly dependencies or let cascaded deletion at the DB level via "on delete cascade" SQL directive :
        /// This design is used to control what is deleted from the client.
        /// </summary>
        /// <param name="metadataCreationOrigin"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public void DeletePhysical(MetadataCreationOrigin metadataCreationOrigin)
        {
            if (metadataCreationOrigin == null)
            {
                throw new ArgumentNullException(nameof(metadataCreationOrigin));
            }
            Logger.Trace("Attempts to delete MetadataCreationOrigin with id " + metadataCreationOrigin.Id);
            if (!metadataCreationOrigin.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete MetadataCreationOrigin object with primary key = null");
            }
            // The record is read back from the repository instead of being reverse-mapped, so an
            // object carrying only an Id can be deleted. A missing row raises a TechnicalException
            // before anything is deleted or uncached.
            MetadataCreationOriginsRecord metadataCreationOriginRECORD = _repository.GetById(metadataCreationOrigin.Id.Value);
            if (metadataCreationOriginRECORD == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DAL_MAPPER_ERROR, "The DAL object MetadataCreationOrigin with Id " + metadataCreationOrigin.Id + " does not exist");
            }
            _repository.Delete(metadataCreationOriginRECORD);
            _cacheService.RemoveItem<long?, MetadataCreationOrigin>(CacheableItemKey, metadataCreationOrigin.Id);
            // Clearing the Id after removal marks the object as no longer stored, so a later Save
            // of it goes in without a key.
            metadataCreationOrigin.Id = null;
        }

        public void DeletePhysical(long metadataCreationOriginId)
        {
            // The stub holds only the id; the other overload fetches the real record, so no other
            // values are needed here.
            MetadataCreationOrigin metadataCreationOrigin = new MetadataCreationOrigin
            {
                Id = metadataCreationOriginId
            };
            DeletePhysical(metadataCreationOrigin);
        }

        public void DeleteListPhysical(IList<MetadataCreationOrigin> metadataCreationOrigins)
        {
            if (metadataCreationOrigins == null)
            {
                throw new ArgumentNullException(nameof(metadataCreationOrigins));
            }
            // This check runs before the empty check; on an empty list it finds nothing and the
            // method then returns without touching the repository.
            if (metadataCreationOrigins.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete MetadataCreationOrigin object with primary key = null");
            }
            if (!metadataCreationOrigins.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + metadataCreationOrigins.Count + " metadataCreationOrigins");
            // Unlike the single delete, the given objects are mapped directly without reading each
            // row first, so rows that do not exist are not detected here.
            List<MetadataCreationOriginsRecord> dalList = _mapper.ReverseMapList(metadataCreationOrigins);
            _repository.DeleteList(dalList);
            foreach (MetadataCreationOrigin item in metadataCreationOrigins)
            {
                _cacheService.RemoveItem<long?, MetadataCreationOrigin>(CacheableItemKey, item.Id);
                item.Id = null;
            }
        }

        public bool Exists(string label, long? currentId)
        {
            // The label is matched case-insensitively against both InternalName and GetLabel, and
            // currentId is excluded so an item being edited is not its own duplicate. For example,
            // with "Import" stored as id 3, Exists("import", 3) is false and Exists("import",
            // null) is true.
            return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId);
        }

        public MetadataCreationOrigin GetByName(string elementName)
        {
            // Returns null when no cached item matches.
            return GetAll().FirstOrDefault(d => d.Is(elementName));
        }

        public IEnumerable<MetadataCreationOrigin> GetAllOrdered()
        {
            // Sorts the cached list with the shared label orderer; each call re-sorts the full
            // list.
            return GetAll().OrderBy(DefaultOrderer.LabelOrderer<MetadataCreationOrigin>());
        }
    }
}
