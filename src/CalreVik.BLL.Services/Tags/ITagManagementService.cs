using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Services.Tags.Results;

namespace CalreVik.BLL.Services.Tags;

public interface ITagManagementService
{
    /// <summary>
    /// Retrieves all the tags ordered by popularity
    /// </summary>
    /// <param name="onlyVisible">Should only visible tags be retrieved (true),
    /// or should all tags be retrieved (false)</param>
    /// <returns>List of tags</returns>
    List<Tag> GetAllOrdered(bool onlyVisible = true);

    /// <summary>
    /// Retrieves a list of most used tags
    /// </summary>
    /// <param name="take">The number of tags to retrieve</param>
    /// <returns>List of tags</returns>
    List<Tag> GetMostUsedTags(int take);

    /// <summary>
    /// Gets a tag without translations or filters but with the color
    /// </summary>
    /// <param name="tagId">Tag id</param>
    /// <returns>Tag</returns>
    Tag GetTagWithColor(long tagId);

    /// <summary>
    /// Performs an insert if the tag's id is null (does not exist in the DB) or updates if the tag's id is set.
    /// </summary>
    /// <param name="tag">Tag</param>
    /// <param name="userId">Author user id (in case of an update)</param>
    TagResult SaveOrUpdate(Tag tag, long? userId);

    /// <summary>
    /// Sets the delete flag to true on the tag and logs the user who initiated the deletion
    /// </summary>
    /// <param name="tag">Tag</param>
    /// <param name="userId">Deleter user id</param>
    TagResult LogicalDelete(Tag tag, long? userId);
}
