/*
 * Form model for one field-domain property. It links an element (a metadata type or an association
 * definition), a field and an optional domain, each held as an id plus a label. Its attributes
 * choose the editor templates by `UIHint` and localize the display names and required checks.
 * `Load` fills the ids and labels from a stored `FieldDomainProperty`, looking some labels up
 * through the services passed in.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues
{
	public class FieldDomainPropertiesViewModel
	{
		public FieldDomainPropertiesViewModel()
		{
			
		}

		public long Id { get; set; }

		[UIHint("ElementTypeDropDownList")]
		[Required]
		[LocalizedDisplayName("UI.Administration.ListsOfValuesList", "metadataTypeOrAssociationDefinition")]
		public long ElementTypeId { get; set; }

		public string ElementTypeLabelName { get; set; }

		[UIHint("FieldDropDownList")]
		[Required]
		[LocalizedDisplayName("Generic.Labels", "Field")]
		public long FieldId { get; set; }

		public string FieldLabelName { get; set; }

		[UIHint("DomainDropDownList")]
		[Required]
		[LocalizedDisplayName("Generic.Labels", "domain")]
		public long? DomainId { get; set; }

		public string DomainLabelName { get; set; }

		public void Load(FieldDomainProperty fieldDomainProperty, IMetadataTypeService metadataTypeService, IFieldService fieldService, IDomainService domainService)
		{
			Id                 = fieldDomainProperty.Id.Value;
			FieldId            = fieldDomainProperty.FieldId;
			FieldLabelName     = fieldService.GetById(FieldId).GetLabel();
			// The metadata type label is fetched through `metadataTypeService`, while the
			// association definition label below is read from the loaded navigation property. If
			// both are set, the association definition wins because it is assigned second.
			if(fieldDomainProperty.MetadataType is not null)
			{
				ElementTypeId    = fieldDomainProperty.MetadataType.Id.Value;
				ElementTypeLabelName = metadataTypeService.GetById(ElementTypeId).GetLabel();
			}
			if(fieldDomainProperty.AssociationDefinition is not null)
			{ 
				ElementTypeId        = fieldDomainProperty.AssociationDefinition.Id.Value;
				ElementTypeLabelName = fieldDomainProperty.AssociationDefinition.GetLabel();
			}
			
			// Without a `DomainId`, both `DomainId` and `DomainLabelName` stay null and
			// `domainService` is not called.
			if(fieldDomainProperty.DomainId.HasValue)
			{
				DomainId     = fieldDomainProperty.DomainId.Value;
				DomainLabelName = domainService.GetById(DomainId.Value).GetLabel();
			}
		}
	}
}
