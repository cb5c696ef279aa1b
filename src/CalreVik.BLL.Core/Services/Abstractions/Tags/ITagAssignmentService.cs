using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Tags
{
    /// <summary>
    /// Specific service which handles current operations on tag assignment entity.
    /// </summary>
    public interface ITagAssignmentService : IDataReadService<TagAssignment>, IDataSaveService<TagAssignment>
    {
        /// <summary>
        /// Gets all for tag id.
        /// </summary>
        /// <param name="tagId">Tag id.</param>
        /// <param name="excludeDeleted">If true, excludes LogicalDeleted TagAssignments.</param>
        /// <returns>A list of tag assignments for a specific tag id.</returns>
        List<TagAssignment> GetAllForTagId(long tagId, bool excludeDeleted = true);

        /// <summary>
        /// Gets the count of TagAssignments for tag id.
        /// </summary>
        /// <param name="tagId">Tag id. Identifier for the Tag entity.</param>
        /// <returns>Returns the number of assigned tags to a given tag id.</returns>
        int GetCountForTag(long tagId);

        /// <summary>
        /// Gets the count of tag assignments for each tag and returns them in a dictionary.
        /// </summary>
        /// <returns>Returns a dictionary where keys are tag ids and values numbers of assigned metadata.</returns>
        Dictionary<long, int> GetCountForTags();

        /// <summary>
        /// Gets by tag ids.
        /// </summary>
        /// <param name="tagIds">The tag ids.</param>
        /// <returns>A list of tag assignments for a given tag ids.</returns>
        List<TagAssignment> GetByTagIds(List<long> tagIds);

        /// <summary>
        /// Gets all for metadata id.
        /// </summary>
        /// <param name="metadataId">Metadata id.</param>
        /// <param name="excludeDeleted">If true, doesn't return TagAssignments that are marked as deleted.</param>
        /// <returns>Returns all tag assignments for a given metadata id.</returns>
        List<TagAssignment> GetAllForMetadataId(long metadataId, bool excludeDeleted = true);

        /// <summary>
        /// Gets tag assignments for list of metadata ids.
        /// </summary>
        /// <param name="metadataIds">List of metadata ids.</param>
        /// <returns>Returns list of tag assignments.</returns>
        List<TagAssignment> GetByMetadataIds(List<long> metadataIds);

        /// <summary>
        /// Gets all for tag id and metadata id.
        /// </summary>
        /// <param name="tagId">Tag id.</param>
        /// <param name="metadataId">Metadata id.</param>
        /// <param name="excludeDeleted">If true, doesn't return TagAssignments that are marked as deleted.</param>
        /// <returns>Returns tag assignment for a given tag id and metadata id.</returns>
        List<TagAssignment> GetAllForTagIdAndMetadataId(long tagId, long metadataId, bool excludeDeleted = true);

        /// <summary>
        /// Gets the most used tags.
        /// </summary>
        /// <param name="take">Number of most used tags to be returned.</param>
        /// <returns>Return the most used tags.</returns>
        IEnumerable<long> GetMostUsedTags(int take);

        /// <summary>
        /// Checks if tag assignment exists for given metadata id and tag id.
        /// </summary>
        /// <param name="metadataId">The metadata id.</param>
        /// <param name="tagId">The tag id.</param>
        /// <returns>True if it exists, otherwise false.</returns>
        bool Exists(long? metadataId, long? tagId);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="tagAssignment">Tag assignment.</param>
        void DeletePhysical(TagAssignment tagAssignment);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="tagAssignments">List of tag assignments.</param>
        void DeleteListPhysical(IList<TagAssignment> tagAssignments);
    }
}
