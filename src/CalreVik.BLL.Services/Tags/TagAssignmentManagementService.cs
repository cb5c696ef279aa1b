/*
 * Coordinates tag assignments, the links between tags and metadata instances, on top of the
 * assignment, tag and metadata services. Read methods reduce assignments to distinct tag or
 * metadata IDs and then load those entities in one call. Write methods stamp creation data or mark
 * assignments for deletion, then save through the assignment service, logging and rethrowing any
 * failure. Deletion is logical: LogicalDeleteForMetadataIds can record a deletion ID on each
 * assignment, and RestoreTagsForMetadata later undeletes exactly the assignments carrying the
 * metadata's deletion ID, reporting failure through a TagAssignmentResult instead of throwing.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Services.Tags.Results;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Tags
{
    public class TagAssignmentManagementService : ITagAssignmentManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ITagAssignmentService _tagAssignmentService;
        private readonly ITagService _tagService;
        private readonly IMetadataInstanceService _metadataInstanceService;

        public TagAssignmentManagementService(ITagAssignmentService tagAssignmentService, ITagService tagService, IMetadataInstanceService metadataInstanceService)
        {
            _tagAssignmentService = tagAssignmentService;
            _tagService = tagService;
            _metadataInstanceService = metadataInstanceService;
        }

        /// <summary>
        /// Duplicate tag IDs are removed before loading, so a tag linked twice is returned once; an
        /// assignment with a null TagId makes .Value throw InvalidOperationException.
        /// </summary>
        public List<Tag> GetTagsForMetadataId(long metadataId, long? deletionId = null)
        {
            var tagsIds = GetForMetadataIdAndDeletionId(metadataId, deletionId).Select(ta => ta.TagId.Value).Distinct().ToList();
            return _tagService.GetByIds(tagsIds);
        }

        /// <summary>
        /// The flag passed to the query is the inverse of whether a deletion ID was given. For
        /// example, deletionId 7 passes false and then keeps only assignments whose DeletionId is
        /// 7, while no deletionId passes true and applies no filter.
        /// </summary>
        public List<TagAssignment> GetForMetadataIdAndDeletionId(long metadataId, long? deletionId = null)
        {
            var result = _tagAssignmentService.GetAllForMetadataId(metadataId, !deletionId.HasValue);
            if (deletionId.HasValue)
            {
                // Lifted nullable comparison: an assignment with a null DeletionId never matches a
                // given deletion ID.
                result = result.Where(ta => ta.DeletionId == deletionId).ToList();
            }
            return result;
        }

        /// <summary>
        /// Same pattern as GetTagsForMetadataId in the other direction: distinct metadata IDs from
        /// the tag's assignments, loaded from the database.
        /// </summary>
        public List<MetadataInstance> GetMetadataForTagId(long tagId)
        {
            var metadataIds = _tagAssignmentService.GetAllForTagId(tagId, true).Select(ta => ta.MetadataId.Value).Distinct().ToList();
            return _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true);
        }

        /// <summary>
        /// Creating an assignment twice is a no-op. When the same metadata and tag are already
        /// linked, the method returns without saving or stamping anything.
        /// </summary>
        public void Create(TagAssignment tagAssignment, long? userId)
        {
            try
            {
                if (tagAssignment == null)
                {
                    throw new ArgumentNullException(nameof(tagAssignment));
                }

                if (_tagAssignmentService.Exists(tagAssignment.MetadataId, tagAssignment.TagId))
                {
                    return;
                }
                // Only new assignments get the creation user and UTC time, so resaving an existing
                // one keeps its original stamps.
                if (tagAssignment.IsNew)
                {
                    tagAssignment.CreationUserId = userId;
                    tagAssignment.CreationTime = DateTime.UtcNow;
                }
                _tagAssignmentService.Save(tagAssignment);
            }
            catch (Exception e)
            {
                // The null-conditional keeps the log call from throwing a second time when the
                // argument was null; the bare throw rethrows with the original stack trace.
                Logger.Error(e, $"Error occurred while saving the tag assignment with {tagAssignment?.PrintableIdentifier}");
                throw;
            }
        }

        /// <summary>
        /// Marks a single assignment with no deletion ID, so RestoreTagsForMetadata, which matches
        /// by deletion ID, will not bring it back.
        /// </summary>
        public void LogicalDelete(long? tagAssignmentId, long? userId)
        {
            try
            {
                if (!tagAssignmentId.HasValue)
                {
                    throw new ArgumentNullException(nameof(tagAssignmentId));
                }

                var tagAssignment = _tagAssignmentService.GetById(tagAssignmentId.Value, false, false);
                tagAssignment.MarkForDeletion(userId, null);
                _tagAssignmentService.Save(tagAssignment);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error occurred while deleting the tag assignment with ID {tagAssignmentId}");
                throw;
            }
        }

        /// <summary>
        /// Marks every assignment returned for the tag and saves them as one list.
        /// TagManagementService.LogicalDelete calls this before it marks the tag itself.
        /// </summary>
        public void LogicalDeleteForTag(long tagId, long? userId)
        {
            try
            {
                var tagAssignments = _tagAssignmentService.GetAllForTagId(tagId, true);
                foreach (var ta in tagAssignments)
                {
                    ta.MarkForDeletion(userId, null);
                }
                _tagAssignmentService.SaveList(tagAssignments);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error occurred while deleting tag assignments for tag with ID {tagId}");
                throw;
            }
        }

        /// <summary>
        /// The deletions map is keyed by metadata ID. An assignment whose metadata appears in the
        /// map gets that Deletion's Id; any other assignment gets null. For example, a map {5:
        /// Deletion with Id 42} gives assignments of metadata 5 deletion ID 42 and those of
        /// metadata 6 null.
        /// </summary>
        public void LogicalDeleteForMetadataIds(List<long> metadataIds, long? userId, Dictionary<long, Deletion> deletions = null)
        {
            try
            {
                var tagAssignments = _tagAssignmentService.GetByMetadataIds(metadataIds);
                foreach (var ta in tagAssignments)
                {
                    long? deletionId = null;
                    if(deletions != null)
                    {
                        if (deletions.ContainsKey(ta.MetadataId.Value))
                        {
                            deletionId = deletions[ta.MetadataId.Value].Id;
                        }
                    }                 
                    // Every fetched assignment is marked, whether or not a deletion ID was found
                    // for it.
                    ta.MarkForDeletion(userId, deletionId);
                }
                _tagAssignmentService.SaveList(tagAssignments);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error occurred while deleting tag assignments for metadata with IDs " + string.Join(",", metadataIds));
                throw;
            }
        }

        /// <summary>
        /// Returns RestoreError without touching storage when the metadata has no ID or no deletion
        /// ID. MetadataId is set only once the ID is known, and exceptions become RestoreError
        /// rather than being rethrown.
        /// </summary>
        public TagAssignmentResult RestoreTagsForMetadata(MetadataInstance metadata, long userId)
        {
            var result = new TagAssignmentResult();
            if (!metadata.Id.HasValue)
            {
                Logger.Error("Impossible to restore tags for metadata with null ID");
                result.Result = TagAssignmentResultEnum.RestoreError;
                return result;
            }
            try
            {
                result.MetadataId = metadata.Id.Value;
                if (!metadata.DeletionId.HasValue)
                {
                    Logger.Error($"Impossible to restore tags for metadata with ID {metadata.Id}, no deletionId found");
                    result.Result = TagAssignmentResultEnum.RestoreError;
                    return result;
                }

                // Passing the deletion ID restricts the restore to assignments removed together
                // with this metadata. Assignments deleted on their own, with a null deletion ID,
                // stay deleted.
                var assignments = GetForMetadataIdAndDeletionId(metadata.Id.Value, metadata.DeletionId);
                assignments.ForEach(ta => ta.Undelete());
                _tagAssignmentService.SaveList(assignments);
                result.Result = TagAssignmentResultEnum.RestoreSuccess;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"An error occured on restoring tags for metadata with ID : {metadata.Id}");
                result.Result = TagAssignmentResultEnum.RestoreError;
            }

            return result;
        }
    }
}
