/*
 * Reads and writes the tags put on metadata straight through the repository, with no cache, so
 * each call sees current database state. Active assignments are those with no DeleteTime; the tag
 * and metadata queries either filter on that directly or pass an ExcludeDeleted flag to the
 * repository's criteria query through GetAllFor. Saves validate unless the assignment is flagged
 * for deletion, then copy the stored id back.
 */
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Mapping.DALToBLL.Tags;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Tags
{
    /// <summary>
    /// Tags put on metadata instances. Read from the database on each call; deleted assignments
    /// are left out unless asked for.
    /// </summary>
    public class TagAssignmentService : ITagAssignmentService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITagAssignmentsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly TagAssignmentRecordDALToBLLMapper _mapper;

        public TagAssignmentService(ITagAssignmentsRecordRepository repository, IEntityModelErrorFactory modelAnomalyFactory, TagAssignmentRecordDALToBLLMapper mapper)
        {
            _repository = repository;
            _modelAnomalyFactory = modelAnomalyFactory;
            _mapper = mapper;
        }

        public IEnumerable<TagAssignment> GetAll()
        {
            return _mapper.MapList(_repository.GetAllNonDeleted());
        }

        /// <summary>
        /// Reads the repository directly; with allowNonExisting a missing id gives null, otherwise
        /// MissingElementException.
        /// </summary>
        public TagAssignment GetById(long id, bool allowNonExisting = false, bool forceReload = false)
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

            throw new MissingElementException(id.ToString(), typeof(TagAssignment), "Unable to retrieve requested object from the database ");
        }

        public List<TagAssignment> GetAllForTagId(long tagId, bool excludeDeleted = true)
        {
            return GetAllFor(new TagAssignmentCriteria { TagId = tagId, ExcludeDeleted = excludeDeleted });
        }

        public int GetCountForTag(long tagId)
        {
            // Counts only assignments whose DeleteTime is null.
            return _repository.Count(t => t.TagId == tagId && t.DeleteTime == null);
        }

        /// <summary>
        /// Number of active assignments per tag id.
        /// </summary>
        public Dictionary<long, int> GetCountForTags()
        {
            // Groups the non-deleted records by TagId; records for tags 5, 5 and 9 give {5: 2, 9:
            // 1}, and tags with no active assignment are absent.
            return _repository.GetAllNonDeleted().GroupBy(t => t.TagId).ToDictionary(g => g.Key, g => g.Count());
        }

        public List<TagAssignment> GetByTagIds(List<long> tagIds)
        {
            return _mapper.MapList(_repository.GetList(t => tagIds.Contains(t.TagId) && t.DeleteTime == null)).ToList();
        }

        public List<TagAssignment> GetAllForMetadataId(long metadataId, bool excludeDeleted = true)
        {
            return GetAllFor(new TagAssignmentCriteria { MetadataId = metadataId, ExcludeDeleted = excludeDeleted });
        }

        public List<TagAssignment> GetByMetadataIds(List<long> metadataIds)
        {
            // Records without a MetadataId never match.
            return _mapper.MapList(_repository.GetList(t => t.MetadataId.HasValue && metadataIds.Contains(t.MetadataId.Value) && t.DeleteTime == null)).ToList();
        }

        public List<TagAssignment> GetAllForTagIdAndMetadataId(long tagId, long metadataId, bool excludeDeleted = true)
        {
            return GetAllFor(new TagAssignmentCriteria { TagId = tagId, MetadataId = metadataId, ExcludeDeleted = excludeDeleted });
        }

        /// <summary>
        /// Ids of the tags with the most active assignments, most used first.
        /// </summary>
        public IEnumerable<long> GetMostUsedTags(int take)
        {
            // Ties keep no guaranteed order, since they follow the dictionary's enumeration order;
            // a take of zero or less returns an empty list.
            return GetCountForTags().OrderByDescending(kv => kv.Value).Take(take).Select(kv => kv.Key).ToList();
        }

        public bool Exists(long? metadataId, long? tagId)
        {
            return _repository.Any(t => t.MetadataId == metadataId && t.TagId == tagId && t.DeleteTime == null);
        }

        public void Save(TagAssignment tagAssignment)
        {
            // An assignment flagged DeleteAtNextSave skips validation and goes straight to the
            // mapper and repository.
            if (!tagAssignment.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save TagAssignment with id " + tagAssignment.Id);
                var valResult = tagAssignment.Validate(_modelAnomalyFactory).ToList();
                if (valResult.Any())
                {
                    throw new DataValidationException(tagAssignment.PrintableIdentifier, "The object can't be saved with its current values", valResult);
                }
            }

            var dalObject = _mapper.ReverseMap(tagAssignment);
            _repository.Save(dalObject);
            // The stored id is copied back so a new assignment gets its key.
            tagAssignment.Id = dalObject.TagAssignmentId;
        }

        public void SaveList(IList<TagAssignment> tagAssignments)
        {
            foreach (var tagAssignment in tagAssignments)
            {
                // Each element is validated and saved on its own, so an invalid element throws
                // after the earlier ones are already stored.
                Save(tagAssignment);
            }
        }

        public void DeletePhysical(TagAssignment tagAssignment)
        {
            // A null assignment and a null Id both end in the same ArgumentException.
            if (tagAssignment?.Id == null)
            {
                throw new ArgumentException("Unable to delete TagAssignment object with primary key = null");
            }

            var record = _repository.GetById(tagAssignment.Id.Value);
            if (record == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist, "The DAL object TagAssignment with Id " + tagAssignment.Id + " does not exist");
            }

            _repository.Delete(record);
            tagAssignment.Id = null;
        }

        public void DeleteListPhysical(IList<TagAssignment> tagAssignments)
        {
            foreach (var tagAssignment in tagAssignments)
            {
                // Deleted one at a time, so a missing record stops the loop after the earlier ones
                // are gone.
                DeletePhysical(tagAssignment);
            }
        }

        private List<TagAssignment> GetAllFor(TagAssignmentCriteria criteria)
        {
            return _mapper.MapList(_repository.GetAllForCriteria(criteria)).ToList();
        }
    }
}
