/*
 * Reduces a flattened value list property to three labels for a hierarchy grid: the domain, the
 * field, and the metadata type or association definition.
 */
using CalreVik.BLL.Services.ValueLists;
using CalreVik.Framework.Extensions;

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
            // A property without a domain leaves DomainLabel null. Field has no such check, so it
            // must be present.
            if(valueListPropertiesFlatten.Domain != null)
            {
                DomainLabel = valueListPropertiesFlatten.Domain.GetLabel();
            }
            
            FieldLabel = valueListPropertiesFlatten.Field.GetLabel();

            if(valueListPropertiesFlatten.MetadataType != null)
            {
                ElementLabelName = valueListPropertiesFlatten.MetadataType.GetLabel();
            }

            // This check runs after the metadata type check, so when both are set the association
            // definition's label is the one kept.
            if(valueListPropertiesFlatten.AssociationDefinition != null)
            {
                ElementLabelName = valueListPropertiesFlatten.AssociationDefinition.GetLabel();
            }
        }
    }
}
