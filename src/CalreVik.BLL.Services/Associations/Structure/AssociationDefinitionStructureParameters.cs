/*
 * Carries the inputs for building an association definition's structure. These are the definition
 * itself plus the base class's field-detail flag and its field and category visibility filters. By
 * default, field details are loaded and only visible fields and categories are shown.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.Structure;

namespace CalreVik.BLL.Services.Associations.Structure
{
	/// <summary>
	/// Parameter class
	/// </summary>
	public class AssociationDefinitionStructureParameters : StructureParametersBase
    {
		public AssociationDefinition Definition { get; }

		public AssociationDefinitionStructureParameters(AssociationDefinition type, bool loadFieldDetails = true, FieldVisibilityFilter fieldVisibilityFilter = FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter categoryVisibilityFilter = CategoryVisibilityFilter.ShowOnlyVisible) : base(loadFieldDetails, fieldVisibilityFilter, categoryVisibilityFilter)
		{
			// A null definition throws NullReferenceException, so every constructed instance holds
			// a definition.
			this.Definition = type ?? throw new NullReferenceException($"{nameof(type)} must be set.");
		}

		public override string StringSummary()
		{
			// Used in trace logs; reading Definition.PrintableIdentifier is safe from null because
			// the constructor guarantees Definition is set.
			return $"AssociationDefinition : {Definition.PrintableIdentifier}, LoadFieldDetails : {LoadFieldDetails}, FieldVisibilityFilter : {FieldVisibilityFilter}, CategoryVisibilityFilter : {CategoryVisibilityFilter}";
		}
	}
}
