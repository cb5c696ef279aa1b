/*
 * Decides, for a structure load, whether a category should be hidden based on the category
 * visibility flags in the parameters.
 */
using System.Linq;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Common.Structure
{
    public abstract class StructureServiceBase
    {
        #region Protected

        /// <summary>
        /// Returns true to hide. Each set flag is checked on its own, and any match hides the
        /// category, while ShowAll skips every check. For example, HideInternal combined with
        /// ShowOnlyWithContent hides an internal category even when it has fields.
        /// </summary>
        protected bool FilterCategory(StructureParametersBase parameters, FieldCategory category, System.Collections.Generic.IEnumerable<Field> fields)
        {
            var hideCategory = false;

            if (parameters.CategoryVisibilityFilter != CategoryVisibilityFilter.ShowAll)
            {
                // An empty fields sequence counts as no content.
                if (parameters.CategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.ShowOnlyWithContent) && !fields.Any())
                {
                    hideCategory = true;
                }

                if (parameters.CategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.HideInternal) && category.IsInternalCategory)
                {
                    hideCategory = true;
                }

                if (parameters.CategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.ShowOnlyVisible) && !category.IsVisible)
                {
                    hideCategory = true;
                }

                if (parameters.CategoryVisibilityFilter.HasFlag(CategoryVisibilityFilter.ShowOnlyNotDeleted) && category.IsDeleted)
                {
                    hideCategory = true;
                }
            }

            return hideCategory;
        }
        #endregion
    }
}
