/*
 * Serves value list choices from one cached, indexed collection of the non-deleted records, loaded
 * from the repository through the mapper the first time it is needed. Reads and lookups filter
 * that cached set in memory. Writes first reverse-map entities to records and send them to the
 * repository. The cache entry is then updated or removed, and each entity's Id is set or cleared
 * to match the store. Logical deletion is driven by the DeleteAtNextSave flag in Save and
 * SaveList, while DeletePhysical and DeleteListPhysical remove rows outright.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace CalreVik.BLL.Core.Services.ValueList
{
    public class ValueListChoiceService: IValueListChoiceService, IFindExisting
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IValueListService _valueListService;
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        private readonly ValueListChoicesRecordDALToBLLMapper _mapper;
        private readonly IValueListChoicesRecordRepository _repository;

        /// <summary>
        /// Every cache call in this class uses this one key, so all non-deleted choices live in a
        /// single collection indexed by Id.
        /// </summary>
        private const string CacheableItemKey = "ValueListChoicesCollectionKey";

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public ValueListChoiceService(
            CacheServiceIndexedList cacheService,
            IEntityModelErrorFactory modelAnomalyFactory,
            IValueListChoicesRecordRepository repository,
            ValueListChoicesRecordDALToBLLMapper mapper,
            IEntityTranslationProvider entityTranslationProvider,
            IValueListService valueListService)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _entityTranslationProvider = entityTranslationProvider;
            _valueListService = valueListService;

            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<ValueListChoice> GetAll(bool withDeleted = false)
        {
            // With deleted rows requested, the cache is bypassed and every call hits the
            // repository and maps each record, because the cached collection holds only
            // non-deleted choices.
            if (withDeleted)
            { 
                return _repository.GetAll().Select(e => _mapper.Map(e)).ToList();
            } 
            else
            {
                // The loader delegate, mapper and key selector are handed to the cache, so it can
                // build the collection from non-deleted records indexed by Id when the key is
                // absent.
                return _cacheService.GetEnumerable<ValueListChoicesRecord, ValueListChoice, long?>(
                    CacheableItemKey,
                    () => _repository.GetAllNonDeleted(),
                    _mapper, 
                    e => e.Id
                    );
            }            
        }

        /// <summary> 
        /// Maximum speed way to retrieve objects, to add
        /// new reference list items for example.
        /// </summary>
        public ValueListChoice GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // Force reload refreshes a single entry only when the collection is already cached;
            // otherwise GetItem below loads everything anyway. If the repository returns null, any
            // existing cached entry for that id is left untouched.
            if (forceReload)
            {
                if (_cacheService.ContainsItemCollection(CacheableItemKey))
                {
                    var recordDAL = _repository.GetById(id);

                    if (recordDAL != null)
                    {
                        var record = _mapper.Map(recordDAL);
                
                        _cacheService.AddOrUpdateItem(CacheableItemKey, record.Id, record);
                    }
                }
            }

            // Whether a missing id is tolerated is passed through as allowNonExisting; the cache
            // service decides the outcome.
            return _cacheService.GetItem<ValueListChoicesRecord, ValueListChoice, long?>(
                CacheableItemKey,
                () => _repository.GetAllNonDeleted(),
                _mapper,
                e => e.Id,
                id,
                allowNonExisting
                );
        }

        public List<ValueListChoice> GetByIds(List<long> valueListChoiceIds)
        {
            // Ids with no cached choice are silently omitted, and duplicate ids do not duplicate
            // results. The cost is the number of choices times the number of ids, since
            // List.Contains is linear.
            return GetAll().Where(v => valueListChoiceIds.Contains(v.Id.Value)).ToList();
        }

        public ValueListChoice GetByName(string internalName, long valueListId)
        {
            // Matches InternalName exactly and case-sensitively within one value list, returning
            // the first hit in cache order, or null.
            return GetAll().FirstOrDefault(v => v.InternalName == internalName && v.ValueListId == valueListId);
        }

        public void ClearCache()
        {
            // Dropping the collection makes the next read reload it from the repository.
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(ValueListChoice valueListChoice)
        {
            // A logical delete skips validation, so an entity with invalid values can still be
            // flagged and saved as deleted.
            if (valueListChoice.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to logical delete ValueListChoice with id " + valueListChoice.Id);
            }
            else
            {
                Logger.Trace("Attempts to save ValueListChoice with id " + valueListChoice.Id);
                var errors = ValidateBeforeSave(valueListChoice).ToList();

                if (errors.Any())
                {
                    throw new DataValidationException(valueListChoice.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }

            // Mapping happens only after validation has passed, so an invalid non-deleted entity
            // never reaches the repository.
            var recordDAL = _mapper.ReverseMap(valueListChoice);

            _repository.Save(recordDAL);

            if (valueListChoice.DeleteAtNextSave)
            {
                // The cache holds only live choices, so the deleted one is removed. Its Id is
                // nulled and the flag reset, so the object looks new if saved again.
                _cacheService.RemoveItem<long?, ValueListChoice>(CacheableItemKey, valueListChoice.Id);

                valueListChoice.Id = null;

                valueListChoice.DeleteAtNextSave = false;
            }
            else
            {
                valueListChoice.Id = recordDAL.ValueListChoiceId;//set after save because of new objects in creation mode which must get their id from base repository class

                // Caching after the Id is assigned keys newly created choices by their
                // store-generated Id rather than by null.
                _cacheService.AddOrUpdateItem(CacheableItemKey, valueListChoice.Id, valueListChoice);
            }            
        }

        /// <summary>Attention it is not optimized in speed or access right. It is used mainly for development
        /// purpose.</summary>
        /// <param name="valueListChoices">The value list choices.</param>
        public void SaveList(IList<ValueListChoice> valueListChoices)
        {
            // Every non-deleted item is validated before anything is written, so one invalid item
            // aborts the whole list with nothing saved.
            foreach(var u in valueListChoices.Where(u => u.DeleteAtNextSave == false))
            {
                var errors = ValidateBeforeSave(u).ToList();

                if (errors.Any())
                {
                    throw new DataValidationException(u.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }      
                 
            // The loop below pairs entities and records by index, so this relies on ReverseMapList
            // and SaveList keeping count and order.
            var recordsDAL = _mapper.ReverseMapList(valueListChoices);
            
            _repository.SaveList(recordsDAL);

            // Example: three choices where index 1 is new with a null Id and the store assigns 42;
            // index 1 then gets Id 42 and is cached. An existing choice with Id 7 must come back
            // as 7, or the mismatch exception is thrown. Exceptions here occur after the
            // repository save, so earlier items are already updated while later ones are not.
            for (var i = 0; i < recordsDAL.Count; i++) 
            {
                var valueListChoice = valueListChoices[i];
                var recordDAL = recordsDAL[i];

                if(recordDAL == null) {
                    // A null record at this index means the saved list cannot be matched back to
                    // the entities.
                    throw new TechnicalException(TechnicalExceptionCodesEnum.FailedDeserializationFromLocalCache, "Null object returned from DAL after Save");
                }
                else if (recordDAL.ValueListChoiceId == 0)
                {
                    // Zero is treated as "no id assigned", since a persisted choice must carry a
                    // real key.
                    throw new TechnicalException(TechnicalExceptionCodesEnum.FailedDeserializationFromLocalCache, "Null id or default value id returned from DAL after Save");
                }
                else if (valueListChoice.Id.HasValue && valueListChoice.Id != recordDAL.ValueListChoiceId)
                {
                    // A differing id means the pairing by index is broken, so ids are not
                    // reassigned to the wrong entities.
                    throw new TechnicalException(TechnicalExceptionCodesEnum.FailedDeserializationFromLocalCache, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                else if(valueListChoice.DeleteAtNextSave)
                {
                    _cacheService.RemoveItem<long?, ValueListChoice>(CacheableItemKey, valueListChoice.Id);

                    valueListChoice.Id = null;

                    valueListChoice.DeleteAtNextSave = false;
                }
                else
                {
                    valueListChoice.Id = recordDAL.ValueListChoiceId;//set after save because of new objects in creation mode which must get their id from base repository class

                    _cacheService.AddOrUpdateItem(CacheableItemKey, valueListChoice.Id, valueListChoice);
                }
            }   
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(ValueListChoice valueListChoice)
        {
            // Validation rules live on the entity itself; the factory only builds the error
            // objects it reports.
            return valueListChoice.Validate(_modelAnomalyFactory);
        }      

        public void DeletePhysical(ValueListChoice valueListChoice)
        {
            // The null-conditional lets the trace run before the null check below.
            Logger.Trace("Attempts to delete ValueListChoice with id " + valueListChoice?.Id);

            if(valueListChoice == null)
            {
                throw new ArgumentNullException("valueListChoice");
            }
            else if(valueListChoice.Id.HasValue == false)
            {
                throw new ArgumentException("Unable to delete ValueListChoice object with primary key = null");
            }

            // The record is re-read from the repository rather than reverse-mapped, so a choice
            // missing in the store raises EntityNotFoundInDb instead of a silent delete.
            var recordDAL = _repository.GetById(valueListChoice.Id.Value);
            
            if (recordDAL == null) {
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFoundInDb, "The DAL object ValueListChoice with Id " + valueListChoice.Id + " does not exist");
            }          

            _repository.Delete(recordDAL);

            _cacheService.RemoveItem<long?, ValueListChoice>(CacheableItemKey, valueListChoice.Id);

            valueListChoice.Id = null;
        }

        public void DeletePhysical(long valueListChoiceId)
        {
            // Only the Id is set, which is enough because the other overload reads nothing else
            // from the entity.
            var valueListChoice = new ValueListChoice(_entityTranslationProvider, _valueListService)
            {
                Id = valueListChoiceId
            };

            DeletePhysical(valueListChoice);
        }
    
        public void DeleteListPhysical(IList<ValueListChoice> valueListChoices)
        {
            if (valueListChoices == null)
            {
                throw new ArgumentNullException("valueListChoices");
            } 
            else if(valueListChoices.Any(e => e.Id.HasValue == false)) 
            {
                throw new ArgumentException("Unable to delete ValueListChoice object with primary key = null");
            }          

            // An empty list passes both checks above, since Any finds no null Id, and returns here
            // without touching the repository.
            if(valueListChoices.Any() == false)
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + valueListChoices.Count + " valueListChoices");

            // Unlike the single delete, there is no existence check; entities are mapped straight
            // to records for the repository.
            var recordsDAL = _mapper.ReverseMapList(valueListChoices);
            
            _repository.DeleteList(recordsDAL);

            foreach (var valueListChoice in valueListChoices)
            {
                _cacheService.RemoveItem<long?, ValueListChoice>(CacheableItemKey, valueListChoice.Id);

                valueListChoice.Id = null;
            }

        }

        public IEnumerable<ValueListChoice> GetAllByValueListId(long valueListId)
        {
            // The filter is deferred and runs over the cached snapshot each time the caller
            // enumerates it.
            return GetAll().Where(v => v.ValueListId == valueListId);
        }

        public IEnumerable<ValueListChoice> GetAllByValueListIds(List<long> valueListIds)
        {
            return GetAll().Where(v => valueListIds.Contains(v.ValueListId));
        }

        public bool Exists(string label, long? currentId)
        {
            // Searches all value lists, matching InternalName or default label case-insensitively.
            // Example: with currentId 5, choice 5 "Red" and choice 9 "red", the result is true
            // because of 9. A null currentId, as for a new entity, excludes nothing that has an
            // Id.
            return GetAll().Any(
                    d => (string.Equals(d.InternalName, label, StringComparison.OrdinalIgnoreCase)
                      ||  string.Equals(d.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
                      && (d.Id != currentId)
            );
        }
        
        /// <summary>Tests if a label is used by any other entity than our current one in value list </summary>
        public bool ExistsInValueList(string label, long? currentId, long valueListId, ILanguage language = null)
        {
            // Same rule as Exists but limited to one value list, and the label is read in the
            // given language.
            return GetAllByValueListId(valueListId).Any(
              d => (string.Equals(d.InternalName, label, StringComparison.OrdinalIgnoreCase)
                || string.Equals(d.GetLabel(language), label, StringComparison.OrdinalIgnoreCase))
                && (d.Id != currentId)
            );
        }

        /// <summary>Tests if a label is used by any other entity than our current one in value list </summary>
        public bool ExistHomonymValueListChoiceByLabelInValueList(string label, long? currentId, long valueListId, ILanguage language = null)
        {
            // Only the translated label counts here; a match on InternalName alone does not make a
            // homonym.
            return GetAllByValueListId(valueListId).Any(
              d => string.Equals(d.GetLabel(language), label, StringComparison.OrdinalIgnoreCase)
                && (d.Id != currentId)
            );
        }

        public ValueListChoice GetDefaultChoiceForValueList(long valueListId)
        {
            // If several choices in the list are flagged default, the first in cache order wins;
            // with none flagged the result is null.
            return GetAll().FirstOrDefault( v =>  v.ValueListId == valueListId && v.IsDefault);
        }
    }
}
