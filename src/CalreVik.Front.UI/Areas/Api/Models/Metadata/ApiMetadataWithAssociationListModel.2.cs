using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
    /// <summary>
    /// Association list page tied to the metadata instance it was loaded for.
    /// </summary>
    public class ApiMetadataWithAssociationListModel : ApiAssociationListModel
    {
        /// <summary>
        /// Id of metadata concerned by this association list
        /// </summary>
        public long MetadataInstanceId { get; set; }


        /// <summary>
        /// Create an ApiMetadataWithAssociationListModel instance from an ApiAssociationListModel instance
        /// </summary>
        /// <param name="origin">Provide origin instance</param>
        /// <returns>new ApiMetadataWithAssociationListModel instance</returns>
        public static ApiMetadataWithAssociationListModel CopyToApiMetadataWithAssociationListModel(ApiAssociationListModel origin)
        {
            var copy = new ApiMetadataWithAssociationListModel();
            copy.NumberOfPages = origin.NumberOfPages;
            copy.NumberOfAssociation = origin.NumberOfAssociation;
            copy.AssociationInstances = origin.AssociationInstances;

            return copy;
        }
    }
}
