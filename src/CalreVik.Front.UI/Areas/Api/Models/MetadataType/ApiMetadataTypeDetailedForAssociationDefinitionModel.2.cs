/*
 * Metadata type list item extended with a link termination label and a reference-data association
 * flag.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.MetadataType
{
    public class ApiMetadataTypeDetailedForAssociationDefinitionModel : ApiMetadataTypeListItemModel
    {
        public string? LinkTerminationLabel { get; set; }

        public bool AsReferenceDataForAssociation { get; set; }
    }
}
