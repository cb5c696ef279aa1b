/*
 * Backs the form for one field-domain property, pairing each id chosen through a drop-down with
 * its label. Load copies the ids from the property and looks up the field, metadata type and
 * domain labels through the services passed in. An association definition's label, by contrast, is
 * read straight from the property.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
    public class FieldDomainPropertiesViewModel
    {
        public FieldDomainPropertiesViewModel()
        { }

        public long Id { get; set; }

        [UIHint("ElementTypeDropDownList")]
        [LocalizedRequired]
        [LocalizedDisplayName("UI.Administration.ListsOfValuesList", "metadataTypeOrAssociationDefinition")]
        public long ElementTypeId { get; set; }

        public string ElementTypeLabelName { get; set; }

        [UIHint("FieldDropDownList")]
        [LocalizedRequired]
        [LocalizedDisplayName("Generic.Labels", "Field")]
        public long FieldId { get; set; }

        public string FieldLabelName { get; set; }
        

        [UIHint("DomainDropDownList")]
        [LocalizedRequired]
        [LocalizedDisplayName("Generic.Labels", "domain")]
        public long DomainId { get; set; }

        public string DomainLabelName { get; set; }

        public void Load(FieldDomainProperty fieldDomainProperty, IMetadataTypeService metadataTypeService, IFieldService fieldService, IDomainService domainService)
        {
            Id = fieldDomainProperty.Id!.Value;
            FieldId = fieldDomainProperty.FieldId;
            // The label comes from a fresh lookup of FieldId through the field service, not from
            // the property itself.
            FieldLabelName = fieldService.GetById(FieldId, false, false).GetLabel();

            if(fieldDomainProperty.MetadataType!=null)
            {
                ElementTypeId = fieldDomainProperty.MetadataType!.Id!.Value;
                ElementTypeLabelName = metadataTypeService.GetById(ElementTypeId, false, false).GetLabel();
            }

            // This runs after the metadata type branch, so if both are present, ElementTypeId and
            // its label end up taken from the association definition.
            if (fieldDomainProperty.AssociationDefinition != null)
            {
                ElementTypeId = fieldDomainProperty.AssociationDefinition!.Id!.Value;
                ElementTypeLabelName = fieldDomainProperty.AssociationDefinition.GetLabel();
            }


            // Without a domain, DomainId stays at its default of 0 and DomainLabelName stays null.
            if (fieldDomainProperty.DomainId!=null)
            {
                DomainId = fieldDomainProperty.DomainId.Value;
                DomainLabelName = domainService.GetById(DomainId, false, false).GetLabel();
            }
        }
    }
}
