/*
 * Base for the options a structure load takes: whether to load field details and which field and
 * category visibility filters apply. Every option defaults to showing everything.
 */
using CalreVik.BLL.Core.Criteria.Meta;

namespace CalreVik.BLL.Services.Common.Structure
{
    public abstract class StructureParametersBase
    {
        protected StructureParametersBase(bool loadFieldDetails = true, FieldVisibilityFilter fieldVisibilityFilter = FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter categoryVisibilityFilter = CategoryVisibilityFilter.ShowAll)
        {
            LoadFieldDetails = loadFieldDetails;
            FieldVisibilityFilter = fieldVisibilityFilter;
            CategoryVisibilityFilter = categoryVisibilityFilter;
        }

        public bool LoadFieldDetails { get; }

        public FieldVisibilityFilter FieldVisibilityFilter { get; set; }

        public CategoryVisibilityFilter CategoryVisibilityFilter { get; }

        /// <summary>
        /// Each subclass produces a text form of its own parameters.
        /// </summary>
        public abstract string StringSummary();
    }
}
