/*
 * Flattens one value-list property into a grid row of domain, field and element labels.
 */
using CalreVik.BLL.Services.ValueLists;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class FieldDomainPropertiesHierarchyGridViewModel
	{
		public FieldDomainPropertiesHierarchyGridViewModel()
		{
			
		}

		public string DomainLabel { get; set; }
		
		public string FieldLabel { get; set; }

		public string ElementLabelName { get; set; }

		public void Load(ValueListPropertiesFlatten valueListPropertiesFlatten)
		{
			// The domain is optional, so `DomainLabel` stays null without one. `Field` is read
			// unconditionally.
			if (valueListPropertiesFlatten.Domain != null)
			{
				DomainLabel = valueListPropertiesFlatten.Domain.GetLabel();
			}
			FieldLabel = valueListPropertiesFlatten.Field.GetLabel();
			if (valueListPropertiesFlatten.MetadataType != null)
			{
				ElementLabelName = valueListPropertiesFlatten.MetadataType.GetLabel();
			}

			// This check runs after the metadata type check, so an association definition label
			// replaces the metadata type label when both are set. With neither set,
			// `ElementLabelName` stays null.
			if (valueListPropertiesFlatten.AssociationDefinition != null)
			{
				ElementLabelName = valueListPropertiesFlatten.AssociationDefinition.GetLabel();
			}
		}
	}
}
