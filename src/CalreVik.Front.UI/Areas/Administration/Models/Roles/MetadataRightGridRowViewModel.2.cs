using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;

namespace CalreVik.Front.UI.Areas.Administration.Models.Roles
{
    /// <summary>
    /// Metadata right data.
    /// </summary>
    public class MetadataRightGridRowViewModel
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MetadataRightGridRowViewModel()
        {

        }

        /// <summary>
        /// Gets or sets the metadata type view model.
        /// </summary>
        public MetadataTypeViewModel MetadataType { get; set; }

        /// <summary>
        /// Gets or sets the metadata field structure view model.
        /// </summary>
        public FieldCategoryStructureViewModel MetadataFieldCategoryStructure { get; set; }
    }
}
