/*
 * Serves association link terminations from one keyed cache collection that is filled from the
 * repository's full set, and writes saves and deletes through to the repository before updating
 * that cache. Reads go through the cache service with the same key, a loader over the repository,
 * the mapper and the Id selector. Saves validate first and throw before anything reaches the
 * repository. Once the repository has assigned ids, they are copied back onto the business
 * objects, which are then cached. The helpers at the end resolve terminations by internal name,
 * pairing Parent with Child, Source with Target, and Neutral with itself.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.Services.Associations
{
    public class AssociationLinkTerminationService : IAssociationLinkTerminationService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly CacheServiceIndexedList _cacheService;
        private readonly IAssociationLinkTerminationsRecordRepository _repository;
        private readonly AssociationLinkTerminationsRecordDALToBLLMapper _mapper;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        /// <summary>
        /// Every cache call uses this one key, so all methods read and write the same collection,
        /// and ClearCache drops all of it at once.
        /// </summary>
        private const string CacheableItemKey = "AssociationLinkTerminationsCollectionKey";

        public AssociationLinkTerminationService
            (
                CacheServiceIndexedList cacheService,
                IEntityModelErrorFactory modelAnomalyFactory,
                IAssociationLinkTerminationsRecordRepository repository,
                AssociationLinkTerminationsRecordDALToBLLMapper mapper
            )
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #region IDataReadService<AssociationLinkTermination> Membri di

        /// <summary>
        /// Hands the cache service a loader for the whole repository set, the mapper and the Id
        /// selector, so the cache service can fill and index the collection when it needs to.
        /// </summary>
        public IEnumerable<AssociationLinkTermination> GetAll()
        {
            var result =
                _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
            return result;
        }

        public IList<AssociationLinkTermination> GetAllAsList()
        {
            var result =
                    _cacheService.GetList(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
            return result;
        }

        public AssociationLinkTermination GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            // The refresh runs only when the collection is already cached; otherwise the GetItem
            // call below loads the whole set anyway. If the repository returns null, the cached
            // entry is left as it was.
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var dalItem = _repository.GetById(id);
                if (dalItem != null)
                {
                    var bllItem = _mapper.Map(dalItem);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, bllItem.Id, bllItem);
                }
            }

            // What happens when the id is absent depends on allowNonExisting, which is passed
            // straight to the cache service.
            var result = _cacheService.GetItem(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
            return result;
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        #endregion

        #region IModelValidatorService<AssociationLinkTermination> Membri di

        public void Save(AssociationLinkTermination associationLinkTermination)
        {
            Logger.Trace("Attempts to save AssociationLinkTermination with id " + associationLinkTermination.Id);

            // The errors are materialised once, so the check and the exception use the same list
            // without running validation twice.
            var modelErrors = ValidateBeforeSave(associationLinkTermination).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(associationLinkTermination.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
            }

            var dalObject = _mapper.ReverseMap(associationLinkTermination);
            _repository.Save(dalObject);
            // The repository sets the id on the DAL object. Copying it back before caching means a
            // new item is cached under its real id rather than under null.
            associationLinkTermination.Id = dalObject.AssociationLinkTerminationId;

            _cacheService.AddOrUpdateItem(CacheableItemKey, associationLinkTermination.Id, associationLinkTermination);
        }

        public void SaveList(IList<AssociationLinkTermination> associationLinkTerminations)
        {
            // Every item is validated before any is saved, so one invalid item stops the whole
            // batch before the repository is called.
            foreach (var associationLinkTermination in associationLinkTerminations)
            {
                var modelErrors = ValidateBeforeSave(associationLinkTermination).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(associationLinkTermination.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);
                }
            }

            var dalObjects = _mapper.ReverseMapList(associationLinkTerminations);
            _repository.SaveList(dalObjects);
            // DAL and business items are paired by index, which relies on ReverseMapList keeping
            // count and order. For example, with [A(id null), B(id 7)], A takes whatever id
            // dalObjects[0] carries, and dalObjects[1] must carry 7.
            for (var index = 0; index < dalObjects.Count; index++)
            {
                var bllItem = associationLinkTerminations[index];
                var dalItem = dalObjects[index];
                if (dalItem == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataConsistencyMismatch, $"Null object returned from DAL after Save");
                }
                // An id of 0 counts as not assigned by the repository.
                if (dalItem.AssociationLinkTerminationId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataConsistencyMismatch, $"Null id or default value id returned from DAL after Save");
                }
                // An item that already had an id must keep it, while a new item takes the DAL id.
                // A throw partway through the loop leaves earlier items already updated and
                // cached, even though the repository has saved the whole list.
                if (bllItem.Id != null)
                {
                    if (bllItem.Id != dalItem.AssociationLinkTerminationId)
                    {
                        throw new TechnicalException(TechnicalExceptionCodesEnum.DataConsistencyMismatch, $"Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                    }
                }
                bllItem.Id = dalItem.AssociationLinkTerminationId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, bllItem.Id, bllItem);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(AssociationLinkTermination associationLinkTermination)
        {
            return associationLinkTermination.Validate(_modelAnomalyFactory);
        }

        #endregion

        #region IDataDeleteService<AssociationLinkTermination> Membri di

        public void DeletePhysical(AssociationLinkTermination associationLinkTermination)
        {
            // This logs before the null check, which is why the null-conditional is used here.
            Logger.Trace("Attempts to delete AssociationLinkTermination with id " + associationLinkTermination?.Id);
            if (associationLinkTermination == null)
            {
                throw new ArgumentNullException(nameof(associationLinkTermination));
            }
            if (!associationLinkTermination.Id.HasValue)
            {
                throw new ArgumentException($"Unable to delete {nameof(AssociationLinkTermination)} object with primary key = null");
            }

            // The stored row is read back, so the repository deletes its own object, and a missing
            // row raises MissingElementException instead of reaching Delete.
            var dalObject = _repository.GetById(associationLinkTermination.Id.Value);
            if (dalObject == null)
            {
                throw new MissingElementException(associationLinkTermination.Id, typeof(AssociationLinkTermination), $"The DAL object AssociationLinkTermination with Id {associationLinkTermination.Id} does not exist");
            }

            _repository.Delete(dalObject);
            _cacheService.RemoveItem<long?, AssociationLinkTermination>(CacheableItemKey, associationLinkTermination.Id);
            // The id is cleared after the delete so the caller's object no longer looks persisted.
            associationLinkTermination.Id = null;
        }

        public void DeletePhysical(long associationLinkTerminationId)
        {
            // The other overload reads only Id, so a stub holding just the id is enough to drive
            // the existence check, the delete and the cache removal.
            var associationLinkTerminationInstance = new AssociationLinkTermination
            {
                Id = associationLinkTerminationId
            };

            DeletePhysical(associationLinkTerminationInstance);
        }

        public void DeleteListPhysical(IList<AssociationLinkTermination> associationLinkTerminations)
        {
            if (associationLinkTerminations == null)
            {
                throw new ArgumentNullException(nameof(associationLinkTerminations));
            }
            // An empty list passes both checks and reaches the early return without calling the
            // repository.
            if (associationLinkTerminations.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException($"Unable to delete {nameof(AssociationLinkTermination)} object with primary key = null");
            }

            if (!associationLinkTerminations.Any())
            {
                return;
            }

            Logger.Trace($"Attempts to delete a list of {associationLinkTerminations.Count} associationLinkTerminations");

            // Unlike the single delete, the given objects are mapped directly, with no existence
            // check against the repository first.
            var dalObjects = _mapper.ReverseMapList(associationLinkTerminations);
            _repository.DeleteList(dalObjects);

            foreach (var associationLinkTermination in associationLinkTerminations)
            {
                _cacheService.RemoveItem<long?, AssociationLinkTermination>(CacheableItemKey, associationLinkTermination.Id);
                associationLinkTermination.Id = null;
            }
        }

        #endregion

        #region IFindExisting membri di

        /// <summary>
        /// A label matches either the internal name or the display label, ignoring case. Excluding
        /// currentId lets a record being edited keep its own name; for example, with "Child" stored
        /// under id 4, Exists("child", 4) is false and Exists("child", 5) is true.
        /// </summary>
        public bool Exists(string label, long? currentId)
        {
            return GetAllAsList()
                .Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) && r.Id != currentId
                );
        }

        #endregion

        public AssociationLinkTermination GetByName(string elementName)
        {
            // Matching is left to the entity's Is method. The result is null when nothing matches.
            return GetAllAsList().FirstOrDefault(alt => alt.Is(elementName));
        }

        public List<AssociationLinkTermination> GetByNames(List<string> elementNames)
        {
            // List.Contains here is an exact, case-sensitive comparison against InternalName,
            // unlike the case-insensitive matching in Exists.
            return GetAllAsList().Where(lt => elementNames.Contains(lt.InternalName)).ToList();
        }

        public IEnumerable<AssociationLinkTermination> GetAllOrdered()
        {
            // The ordering comes from DefaultOrderer's display-order comparer and is applied
            // lazily when the result is enumerated.
            return GetAllAsList().OrderBy(DefaultOrderer.DisplayOrderOrderer<AssociationLinkTermination>());
        }

        #region Nuove funzionalità

        public AssociationLinkTermination GetDescendingLinkTermination(AssociationDefinition associationDefinition)
        {
            // Resolves through the definition's link type.
            return GetDescendingLinkTermination(associationDefinition.AssociationLinkType);
        }

        public AssociationLinkTermination GetDescendingLinkTermination(AssociationLinkType linkType)
        {
            // Internal names are compared exactly and case-sensitively. The descending end is
            // Child for ParentChild and Target for SourceTarget, while Neutral maps to itself. Any
            // other type returns null.
            if (linkType.InternalName == "ParentChild")
            {
                return GetByName("Child");
            }

            if (linkType.InternalName == "SourceTarget")
            {
                return GetByName("Target");
            }

            if (linkType.InternalName == "Neutral")
            {
                return GetByName("Neutral");
            }

            return null;
        }

        public AssociationLinkTermination GetAscendingLinkTermination(AssociationLinkType linkType)
        {
            // This mirrors the descending lookup, returning Parent and Source for the same link
            // types, with Neutral again mapping to itself.
            if (linkType.InternalName == "ParentChild")
            {
                return GetByName("Parent");
            }

            if (linkType.InternalName == "SourceTarget")
            {
                return GetByName("Source");
            }

            if (linkType.InternalName == "Neutral")
            {
                return GetByName("Neutral");
            }

            return null;
        }

        public AssociationLinkTermination GetAssociatedLinkTermination(AssociationLinkTermination linkTermination)
        {
            // Returns the opposite end of the same link: Parent and Child swap, Source and Target
            // swap, Neutral returns Neutral, and any other name yields null.
            if (linkTermination.InternalName == "Parent")
            {
                return GetByName("Child");
            }

            if (linkTermination.InternalName == "Child")
            {
                return GetByName("Parent");
            }

            if (linkTermination.InternalName == "Source")
            {
                return GetByName("Target");
            }

            if (linkTermination.InternalName == "Target")
            {
                return GetByName("Source");
            }

            if (linkTermination.InternalName == "Neutral")
            {
                return GetByName("Neutral");
            }

            return null;
        }
        #endregion
    }
}
