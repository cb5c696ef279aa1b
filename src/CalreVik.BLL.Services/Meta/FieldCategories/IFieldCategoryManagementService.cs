using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.FieldCategories
{
    /// <summary>
    /// Manages field categories. Single actions return one result code, and the bulk delete returns
    /// one result per id.
    /// </summary>
    public interface IFieldCategoryManagementService
    {
        /// <summary>
        /// Receives all available field categories.
        /// </summary>
        /// <returns></returns>
        IEnumerable<FieldCategory> GetAllOrdered();

        /// <summary>
        /// Handles reordering of FieldCategories.
        /// </summary>
        /// <param name="fieldCategory"></param>
        /// <returns></returns>
        FieldCategoryManagementResult Reorder(FieldCategory fieldCategory);
        /// <summary>
        /// Saves fieldCategories.
        /// </summary>
        /// <param name="fieldCategory">FieldCategory to save.</param>
        /// <param name="userId"></param>
        /// <returns></returns>
        FieldCategoryManagementResult SaveOrUpdate(FieldCategory fieldCategory, long? userId);

        /// <summary>
        /// Soft Deletion on fieldCategory.
        /// </summary>
        /// <param name="id">FieldCategory id to delete.</param>
        FieldCategoryManagementResult FieldCategoryDelete(long id);

        /// <summary>
        /// Soft deletion on multiple field categories. Returns a result for EACH field category deleted or not.
        /// </summary>
        /// <param name="listId">List of ids to delete.</param>
        IEnumerable<FieldCategoryManagementResult> FieldCategoriesDelete(List<long> listId);

    }
}
