using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Tags.Results;

namespace CalreVik.BLL.Services.Tags;

public interface ITagAssignmentManagementService
{
    /// <summary>
    /// Retrieves all the tags related to a metadata asset based on the metadata id
    /// </summary>
    /// <param name="metadataId">Metadata id</param>
    /// <param name="deletionId">Logical deletion id</param>
    /// <returns>List of tags</returns>
    List<Tag> GetTagsForMetadataId(long metadataId, long? deletionId = null);

    /// <summary>
    /// Retrieves all the tag assignments related to a metadata asset based on its id
    /// </summary>
    /// <param name="metadataId">Metadata id</param>
    /// <param name="deletionId">Logical deletion id</param>
    /// <returns>List of tag assignments</returns>
    List<TagAssignment> GetForMetadataIdAndDeletionId(long metadataId, long? deletionId = null);

    /// <summary>
    /// Retrieves all the metadata assets related to a tag based on the tag id
    /// </summary>
    /// <param name="tagId">Tag id</param>
    /// <returns>List of Metadata</returns>
    List<MetadataInstance> GetMetadataForTagId(long tagId);

    /// <summary>
    /// Creates a new tag assignment related to a metadata asset and initiated by an user
    /// </summary>
    /// <param name="tagAssignment">Tag assignment</param>
    /// <param name="userId">User id</param>
    void Create(TagAssignment tagAssignment, long? userId);

    /// <summary>
    /// Sets the delete flag to true on the tag assignment and logs the user who initiated the deletion
    /// </summary>
    /// <param name="tagAssignmentId">Tag assignment id</param>
    /// <param name="userId">User id</param>
    void LogicalDelete(long? tagAssignmentId, long? userId);

    /// <summary>
    /// Sets the delete flag to true on all tag assignments for a tag and logs the user who initiated the deletion
    /// </summary>
    /// <param name="tagId">Tag id</param>
    /// <param name="userId">User</param>
    void LogicalDeleteForTag(long tagId, long? userId);

    /// <summary>
    /// Sets the delete flag to true on all tag assignments for a list of metadata ids and logs the user who initiated the deletion
    /// </summary>
    /// <param name="metadataIds">List of metadata ids</param>
    /// <param name="userId">User</param>
    void LogicalDeleteForMetadataIds(List<long> metadataIds, long? userId, Dictionary<long, Deletion> deletions = null);

   /// <summary>
   /// Restore reports its outcome through TagAssignmentResultEnum rather than by an exception.
   /// </summary>
   TagAssignmentResult RestoreTagsForMetadata(MetadataInstance metadata, long userId);
}
