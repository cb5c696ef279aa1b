/*
 * Reads, saves and deletes tags through a tag repository and a mapper between database records and
 * business entities. Most reads filter out soft-deleted rows, which are marked by a set DeleteTime
 * or DeleteUserId. Id-list lookups are split into chunks so that each repository query stays
 * within a configured size. Saves validate, reverse-map, persist and then copy generated keys
 * back. Entities flagged DeleteAtNextSave skip validation and only have the flag reset. Exists
 * builds on the read path to detect name collisions.
 */
using CalreVik.Contracts.Constants;
using NLog;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL.Tags;

namespace CalreVik.BLL.Core.Services.Tags
{
    public class TagService :
        ITagService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITagsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly TagRecordDALToBLLMapper _mapper;

        public TagService(ITagsRecordRepository repository,
            IEntityModelErrorFactory modelAnomalyFactory,
            TagRecordDALToBLLMapper mapper)
        {
            _repository = repository;
            _modelAnomalyFactory = modelAnomalyFactory;
            _mapper = mapper;
        }

        #region GetX

        public IEnumerable<Tag> GetAll()
        {
            // Exists uses this method too. With no arguments, C# binds to this overload rather
            // than the optional-parameter one below, so invisible tags are included.
            var dalList = _repository.GetAllNonDeleted();
            return _mapper.MapList(dalList);
        }

        public IEnumerable<Tag> GetAll(bool onlyVisible = true)
        {
            // When onlyVisible is false, the Visible test short-circuits away and only the two
            // deletion markers remain as filters; both must be null for a tag to count.
            var dalList = _repository.GetList(t => t.DeleteTime == null && t.DeleteUserId == null && (!onlyVisible || t.Visible));
            return _mapper.MapList(dalList);
        }

        public Tag GetById(long id, bool allowNonExisting = false, bool forceReload = false)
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
                throw new MissingElementException(id.ToString(), typeof(Tag),
                                                    "Unable to retrieve requested object from the database ");
            }
        }

        public Tag GetByName(string internalName)
        {
            var dalList = _repository.GetByInternalName(internalName);
            return _mapper.Map(dalList);
        }

        public List<Tag> GetByIds(List<long> tagIds)
        {
            var dalTagList = new List<TagsRecord>();

            // Splitting the id list bounds how many ids go into one Contains query. Results from
            // each chunk are appended in chunk order.
            foreach (var ids in tagIds.SplitList(SettingConsts.MaximumElementsForCriteria))
            {
                dalTagList.AddRange(_repository.GetList(e => ids.Contains(e.TagId) && e.DeleteUserId == null && e.DeleteTime == null));
            }

            return _mapper.MapList(dalTagList);
        }

        public List<Tag> GetForTagCategoryIds(List<long> tagCategoryIds)
        {
            var dalTags = new List<TagsRecord>();

            foreach (var ids in tagCategoryIds.SplitList(SettingConsts.MaximumElementsForCriteria))
            {
                // The null test guards .Value for tags with no category. No deletion filter is
                // applied here, unlike in GetByIds.
                dalTags.AddRange(_repository.GetList(e => e.TagCategoryId != null && ids.Contains(e.TagCategoryId.Value)));
            }

            return _mapper.MapList(dalTags);
        }

        public List<Tag> GetAllOrderedForTagCategory(long tagCategoryId)
        {
            // Only DeleteTime is checked here, and the results come sorted by Priority.
            var dalTags = _repository.GetListOrdered(e => e.TagCategoryId == tagCategoryId && e.DeleteTime == null, null, e => e.Priority);

            return _mapper.MapList(dalTags);
        }

        #endregion

        #region Save

        public IEnumerable<IEntityModelError> ValidateBeforeSave(Tag tag)
        {
            return tag.Validate(_modelAnomalyFactory);
        }

        public void Save(Tag tag)
        {
            // Tags flagged DeleteAtNextSave skip validation, but the repository still receives
            // their mapped record.
            if (!tag.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save Tag with id " + tag.Id);
                List<IEntityModelError> valResult = ValidateBeforeSave(tag).ToList();
                if (valResult.Any())
                {
                    throw new DataValidationException(tag.PrintableIdentifier,
                                                        "The object can't be saved with its current values",
                                                        valResult);
                }
            }
            var dalObject = _mapper.ReverseMap(tag);
            _repository.Save(dalObject);
            // For a flagged tag, the Id is left as it was and only the flag is cleared, so a
            // second Save would validate and persist it as usual.
            if (tag.DeleteAtNextSave)
            {
                tag.DeleteAtNextSave = false;
            }
            else
            {
                tag.Id = dalObject.TagId;
            }
        }

        public void SaveList(IList<Tag> tags)
        {
            // Only unflagged tags are validated, and all of them are checked before any mapping,
            // so one invalid tag stops the whole list with nothing saved.
            foreach (var tag in tags.Where(u => !u.DeleteAtNextSave))
            {
                List<IEntityModelError> valResult = ValidateBeforeSave(tag).ToList();
                if (valResult.Any())
                {
                    throw new DataValidationException(tag.PrintableIdentifier,
                                                        "The object can't be saved with its current values",
                                                        valResult);
                }
            }
            var dalObjectList = _mapper.ReverseMapList(tags);

            _repository.SaveList(dalObjectList);
            // This assumes dalObjectList[i] corresponds to tags[i]. A check that fails partway
            // through leaves earlier tags already updated.
            for (int i = 0; i < dalObjectList.Count; i++)
            {
                var item = tags[i];
                var dalItem = dalObjectList[i];
                if (dalItem == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TechnicalError, "Null object returned from DAL after Save");
                }
                if (dalItem.TagId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TechnicalError, "Null id or default value id returned from DAL after Save");
                }
                // A tag that had Id 12 must come back as 12; any other value throws rather than
                // reassigning the key.
                if (item.Id.HasValue && (item.Id != dalItem.TagId))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TechnicalError, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }
                // This mirrors Save: flagged items get their flag cleared instead of a new Id, and
                // the zero-key and mismatch checks above still applied to them.
                if (item.DeleteAtNextSave)
                {
                    item.DeleteAtNextSave = false;
                }
                else
                {
                    item.Id = dalItem.TagId;
                }
            }
        }

        #endregion Save

        #region Delete

        public void DeletePhysical(Tag tag)
        {
            // The ?. operator keeps the trace from throwing on null; the argument check follows.
            Logger.Trace("Attempts to delete Tag with id " + tag?.Id);
            if (tag is null)
            {
                throw new ArgumentNullException(nameof(tag));
            }
            if (!tag.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete Field object with primary key = null");
            }
            // The record to delete is built from the entity itself, not loaded from the
            // repository.
            var dalTag = _mapper.ReverseMap(tag);
            if (dalTag is null)
            {
                throw new MissingElementException(tag.Id, typeof(Tag),
                                                    "The DAL object Field with Id " + tag.Id + " does not exist");
            }
            _repository.Delete(dalTag);
            tag.Id = null;
        }

        public void DeleteListPhysical(IList<Tag> tags)
        {
            if (tags is null)
            {
                throw new ArgumentNullException(nameof(tags));
            }
            // Any null key rejects the whole list before anything is deleted. An empty list then
            // returns with no repository call.
            if (tags.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete Field object with primary key = null");
            }
            if (!tags.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + tags.Count + " fields");
            var dalTags = _mapper.ReverseMapList(tags);
            _repository.DeleteList(dalTags);
            // Keys are cleared only after DeleteList returns, so an exception from the repository
            // call leaves them intact.
            foreach (var tag in tags)
            {
                tag.Id = null;
            }
        }

        #endregion Delete

        #region Find Existing

        /// <summary>
        /// Does a case-insensitive match against either InternalName or GetLabel(), skipping the
        /// tag whose Id equals currentId. For example, checking "Red" with currentId 4 ignores tag
        /// 4 even if it is named "red", but returns true if tag 9 has that label. The whole list
        /// from the parameterless GetAll is loaded and scanned in memory.
        /// </summary>
        public bool Exists(string label, long? currentId)
        {
            return GetAll().Any(r => (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase)
                                   || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase))
                                   && r.Id != currentId);
        }

        #endregion
    }
}
