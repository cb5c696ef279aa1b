/*
 * Reads and writes tag categories through a repository and a mapper that converts between database
 * records and business entities. Reads fetch records and map them forward. Saves validate the
 * entity through the injected error factory, map it back, hand it to the repository and copy the
 * generated key onto the entity. Deletes require a key and clear it afterwards, so a deleted
 * entity reads as unsaved. Validation, mapping and persistence run in that order, and a validation
 * failure stops before anything reaches the repository.
 */
using NLog;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL.Tags;

namespace CalreVik.BLL.Core.Services.Tags
{
    public class TagCategoryService :
        ITagCategoryService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITagCategoriesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly TagCategoryRecordDALToBLLMapper _mapper;

        public TagCategoryService(ITagCategoriesRecordRepository repository,
            IEntityModelErrorFactory modelAnomalyFactory,
            TagCategoryRecordDALToBLLMapper mapper)
        {
            _repository = repository;
            _modelAnomalyFactory = modelAnomalyFactory;
            _mapper = mapper;
        }

        #region GetX

        public IEnumerable<TagCategory> GetAll()
        {
            var dalList = _repository.GetAll();
            return _mapper.MapList(dalList);
        }

        public IEnumerable<TagCategory> GetAllOrdered()
        {
            // The sort key is each record's DisplayOrder.
            var dalList = _repository.GetAllOrdered(e => e.DisplayOrder);
            return _mapper.MapList(dalList);
        }

        public TagCategory? GetByName(string internalName)
        {
            var dalList = _repository.GetByInternalName(internalName);
            return _mapper.Map(dalList);
        }

        /// <summary>
        /// A missing record yields null when allowNonExisting is true; otherwise it raises
        /// MissingElementException carrying the id as text.
        /// </summary>
        public TagCategory GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            var record = _repository.GetById(id);
            if (record != null)
            {
                return _mapper.Map(record);
            }
            if (allowNonExisting)
            {
                return null;
            }
            else
            {
                throw new MissingElementException(id.ToString(), typeof(TagCategory),
                                                    "Unable to retrieve requested object from the database ");
            }
        }

        #endregion

        #region Save

        public IEnumerable<IEntityModelError> ValidateBeforeSave(TagCategory tagCategory)
        {
            return tagCategory.Validate(_modelAnomalyFactory);
        }

        public void Save(TagCategory tagCategory)
        {
            Logger.Trace("Attempts to save TagCategory with id " + tagCategory.Id);
            // The errors are put into a list once, so Any() and the exception see the same set
            // without running validation again.
            List<IEntityModelError> valResult = ValidateBeforeSave(tagCategory).ToList();
            if (valResult.Any())
            {
                throw new DataValidationException(tagCategory.PrintableIdentifier,
                                                    "The object can't be saved with its current values",
                                                    valResult);
            }
            // The repository's Save fills the record's key, which is then copied back, so a new
            // entity gains its Id here.
            var dalObject = _mapper.ReverseMap(tagCategory);
            _repository.Save(dalObject);
            tagCategory.Id = dalObject.TagCategoryId;
        }

        public void SaveList(IList<TagCategory> tagCategories)
        {
            // Every item is validated before any is mapped or saved, so one invalid entry (say the
            // third of five) aborts the call with nothing persisted.
            foreach (var item in tagCategories)
            {
                List<IEntityModelError> valResult = ValidateBeforeSave(item).ToList();
                if (valResult.Any())
                {
                    throw new DataValidationException(item.PrintableIdentifier,
                                                        "The object can't be saved with its current values",
                                                        valResult);
                }
            }
            var dalObjectList = _mapper.ReverseMapList(tagCategories);

            _repository.SaveList(dalObjectList);
            // This relies on the repository keeping the record list index-aligned with the input,
            // so dalObjectList[i] must belong to tagCategories[i]. A check that fails midway
            // leaves earlier items already holding their new Ids.
            for (int i = 0; i < dalObjectList.Count; i++)
            {
                var item = tagCategories[i];
                var dalItem = dalObjectList[i];
                if (dalItem == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TechnicalError, "Null object returned from DAL after Save");
                }
                // A zero key after saving is treated as a sign that the repository did not assign
                // one.
                if (dalItem.TagCategoryId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TechnicalError, "Null id or default value id returned from DAL after Save");
                }
                // An entity that already had a key must come back with the same one; for example,
                // Id 5 returned as 7 throws instead of being overwritten.
                if (item.Id.HasValue && (item.Id != dalItem.TagCategoryId))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TechnicalError, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                item.Id = dalItem.TagCategoryId;
            }
        }

        #endregion Save

        #region Delete

        public void DeletePhysical(TagCategory tagCategory)
        {
            // The ?. operator lets the trace line run before the null check without throwing.
            Logger.Trace("Attempts to delete TagCategory with id " + tagCategory?.Id);
            if (tagCategory is null)
            {
                throw new ArgumentNullException(nameof(tagCategory));
            }
            if (!tagCategory.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete TagCategory object with primary key = null");
            }
            // The record is reloaded by key rather than mapped from the entity, so a key with no
            // row surfaces as InvalidData before any delete happens.
            TagCategoriesRecord dalTagCategory = _repository.GetById(tagCategory.Id!.Value);
            if (dalTagCategory is null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidData,
                                                    "The DAL object TagCategory with Id " + tagCategory.Id + " does not exist");
            }
            _repository.Delete(dalTagCategory);
            tagCategory.Id = null;
        }

        public void DeleteListPhysical(IList<TagCategory> tagCategories)
        {
            if (tagCategories is null)
            {
                throw new ArgumentNullException(nameof(tagCategories));
            }
            // The null-key check runs before the empty check. An empty list passes it trivially
            // and then returns without logging or touching the repository.
            if (tagCategories.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete TagCategory object with primary key = null");
            }
            if (!tagCategories.Any())
            {
                return;
            }
            Logger.Trace($"Attempts to delete a list of {tagCategories.Count} {nameof(TagCategory)}");
            // Unlike the single delete, the list is mapped straight from the entities without
            // reloading each record.
            var dalTagCategory = _mapper.ReverseMapList(tagCategories);
            _repository.DeleteList(dalTagCategory);
            foreach (var tagCategory in tagCategories)
            {
                tagCategory.Id = null;
            }
        }

        #endregion Delete
    }
}
