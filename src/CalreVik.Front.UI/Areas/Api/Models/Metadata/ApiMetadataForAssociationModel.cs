using CalreVik.Front.UI.Areas.Api.Controllers;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
    /// <summary>
    /// Minimal view of a metadata for a quicker search or an association search
    /// <see cref="TranslationsController.GetMetadataTranslations"/>
    /// </summary>
    public class ApiMetadataForAssociationModel
    {
        /// <summary>
        /// Nullable so a result without a stored id can still be listed.
        /// </summary>
        public long? Id { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// The label in case a link termination is setup and this metadata type is part of it
        /// </summary>
        public string LinkTerminationLabel { get; set; }
        /// <summary>
        /// If true this metadata should be considered as reference data
        /// </summary>
        public bool AsReferenceDataForAssociation { get; set; }
    }
}
