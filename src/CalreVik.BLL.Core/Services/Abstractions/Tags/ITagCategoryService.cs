using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Tags
{
    /// <summary>
    /// Specific service which handles current operations on tag category entity.
    /// </summary>
    public interface ITagCategoryService : IDataReadService<TagCategory>, IDataSaveService<TagCategory>
    {
        /// <summary>
        /// Returns a specific tag category for the specified internal name.
        /// </summary>
        /// <param name="internalName">The internal name of the tag category.</param>
        /// <returns>The tag category.</returns>
        TagCategory GetByName(string internalName);

        /// <summary>
        /// Returns all tag categories ordered by weight.
        /// </summary>
        /// <returns>List of tag categories.</returns>
        IEnumerable<TagCategory> GetAllOrdered();

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="tagCategory">Tag category.</param>
        void DeletePhysical(TagCategory tagCategory);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="tagCategories">List of tag categories.</param>
        void DeleteListPhysical(IList<TagCategory> tagCategories);
    }
}
