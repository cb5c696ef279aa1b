/*
 * Seeds tagging data at three levels: tag categories keyed by internal name, tags keyed by
 * internal name together with category id, and assignments keyed by tag id and metadata id. Each
 * GetOrCreate method looks the row up first and inserts only when nothing matches, without
 * updating existing rows, so repeated seeding runs leave one row per key. Tags and assignments
 * record the given user id and local creation time on insert.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using NLog;
namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class TagCategorizationSeedingOperations : ITagCategorizationSeedingOperations
    {

        private readonly ITagCategoriesRecordRepository _tagCategoriesRecordRepository;
        private readonly ITagsRecordRepository _tagsRecordRepository;
        private readonly ITagAssignmentsRecordRepository _tagAssignmentsRecordRepository;

        public TagCategorizationSeedingOperations(ITagCategoriesRecordRepository tagCategoriesRecordRepository,
            ITagsRecordRepository tagsRecordRepository,
            ITagAssignmentsRecordRepository tagAssignmentsRecordRepository)
        {
            _tagCategoriesRecordRepository = tagCategoriesRecordRepository;
            _tagsRecordRepository = tagsRecordRepository;
            _tagAssignmentsRecordRepository = tagAssignmentsRecordRepository;
        }

        public TagCategoriesRecord GetTagCategory(string userGroupName)
        {
            return _tagCategoriesRecordRepository.GetByInternalName(userGroupName);
        }

        /// <summary>
        /// Both the name and the category id must match, so the same internal name may be seeded
        /// once in each category.
        /// </summary>
        public TagsRecord GetTag(string internalName, long? tagCategoryId)
        {
            return _tagsRecordRepository.GetFirst(t => t.InternalName == internalName && t.TagCategoryId == tagCategoryId);
        }

        /// <summary>
        /// An assignment links one tag to one metadata id; that pair is the lookup key.
        /// </summary>
        public TagAssignmentsRecord GetTagAssignment(long tagId, long metadataId)
        {
            return _tagAssignmentsRecordRepository.GetFirst(ta => ta.TagId == tagId && ta.MetadataId == metadataId);
        }

        /// <summary>
        /// displayOrder and visible are applied only on insert; an existing category is returned as
        /// stored.
        /// </summary>
        public TagCategoriesRecord GetOrCreateTagCategory(string internalName, string internalDescription, int? displayOrder = null, bool visible = true)
        {
            var tagCategory = GetTagCategory(internalName);

            if (tagCategory == null)
            {
                tagCategory = new TagCategoriesRecord();
                tagCategory.InternalName = internalName;
                tagCategory.InternalDescription = internalDescription;
                tagCategory.DisplayOrder = displayOrder;
                tagCategory.Visible = visible;
                _tagCategoriesRecordRepository.Save(tagCategory);
                Logger.Info($"Created TagCategoriesRecord with id {tagCategory.EntityId}");
            }
            return tagCategory;
        }

        /// <summary>
        /// Priority, visibility, description and userId are applied only when a new tag is
        /// inserted; calling again with other values returns the stored tag unchanged.
        /// </summary>
        public TagsRecord GetOrCreateTag(string internalName, string internalDescription, long? tagCategoryId, long userId, int priority = 0, bool visible = true)
        {
            var tag = GetTag(internalName, tagCategoryId);

            if (tag == null)
            {
                tag = new TagsRecord();
                tag.TagCategoryId = tagCategoryId;
                tag.InternalName = internalName;
                tag.InternalDescription = internalDescription;
                tag.Priority = priority;
                tag.Visible = visible;
                tag.CreationTime = DateTime.Now;
                tag.CreationUserId = userId;
                _tagsRecordRepository.Save(tag);
                Logger.Info($"Created TagsRecord with id {tag.EntityId}");
            }
            return tag;
        }

        /// <summary>
        /// Insert-only: repeating the same tag and metadata pair returns the existing assignment,
        /// whatever userId is passed.
        /// </summary>
        public TagAssignmentsRecord GetOrCreateTagAssignment(long tagId, long metadataId, long userId)
        {
            var tagAssignment = GetTagAssignment(tagId, metadataId);

            if (tagAssignment == null)
            {
                tagAssignment = new TagAssignmentsRecord();
                tagAssignment.TagId = tagId;
                tagAssignment.MetadataId = metadataId;
                tagAssignment.CreationTime = DateTime.Now;
                tagAssignment.CreationUserId = userId;
                _tagAssignmentsRecordRepository.Save(tagAssignment);
                Logger.Info($"Created TagAssignmentsRecord with id {tagAssignment.EntityId}");
            }
            return tagAssignment;
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
