using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Tags
{
    /// <summary>
    /// Specific service which handles current operations on tag entity.
    /// </summary>
    public interface ITagService : IDataReadService<Tag>, IDataSaveService<Tag>, IFindExisting
    {
        /// <summary>
        /// Returns a specific tag for the specified internal name.
        /// </summary>
        /// <param name="internalName">The internal name of the tag.</param>
        /// <returns>The tag.</returns>
        Tag GetByName(string internalName);

        /// <summary>
        /// Returns a list of tags matched by specified ids.
        /// </summary>
        /// <param name="tagsIds">List of tag identifiers.</param>
        /// <returns>List of tags.</returns>
        List<Tag> GetByIds(List<long> tagsIds);

        /// <summary>
        /// Returns all tags.
        /// </summary>
        /// <param name="onlyVisible">If true, gets only tags with IsVisible parameter true.</param>
        /// <returns>List of tags.</returns>
        IEnumerable<Tag> GetAll(bool onlyVisible = true);

        /// <summary>
        /// Returns a list of tags for tag category id.
        /// </summary>
        /// <param name="tagCategoryId">The tag category id.</param>
        /// <returns>List of tags ordered by Weight parameter.</returns>
        List<Tag> GetAllOrderedForTagCategory(long tagCategoryId);

        /// <summary>
        /// Gets for tag category ids.
        /// </summary>
        /// <param name="tagCategoryIds">The tag category ids.</param>
        /// <returns>A list of tags for specific tag category ids.</returns>
        List<Tag> GetForTagCategoryIds(List<long> tagCategoryIds);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="tag">Tag.</param>
        void DeletePhysical(Tag tag);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="tag">List of tags.</param>
        void DeleteListPhysical(IList<Tag> tag);
    }
}
