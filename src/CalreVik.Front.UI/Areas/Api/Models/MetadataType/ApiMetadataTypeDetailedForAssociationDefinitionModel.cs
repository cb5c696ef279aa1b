/*
 * Metadata type list item extended with an association link label and a reference-data flag.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.MetadataType
{
	public class ApiMetadataTypeDetailedForAssociationDefinitionModel : ApiMetadataTypeListItemModel
	{
		public string LinkTerminationLabel { get; set; }
		public bool AsReferenceDataForAssociation { get; set; }
	}
}
