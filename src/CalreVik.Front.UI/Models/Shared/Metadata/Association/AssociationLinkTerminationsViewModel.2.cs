using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// View model for the AssociationLinkType
    /// </summary>
    public class AssociationLinkTerminationsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationLinkTerminationsViewModel" /> class.
        /// </summary>
        public AssociationLinkTerminationsViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the association link type id.
        /// </summary>
        public long? AssociationLinkTypeId { get; set; }

        /// <summary>
        /// Gets or sets the internal name.
        /// </summary>
        public string InternalName { get; set; }

        /// <summary>
        /// Gets or sets the internal description.
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets or sets the display order.
        /// </summary>
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the picture key.
        /// </summary>
        public string PictureKey { get; set; }

        /// <summary>
        /// Gets or sets the style key.
        /// </summary>
        public string StyleKey { get; set; }

        /// <summary>
        /// Loads the specified association link termination.
        /// </summary>
        /// <param name="associationLinkTermination">The association link termination.</param>
        public void Load(AssociationLinkTermination associationLinkTermination)
        {
            Id = associationLinkTermination.Id;
            AssociationLinkTypeId = associationLinkTermination.AssociationLinkTypeId;
            InternalName = associationLinkTermination.GetLabel();
            InternalDescription = associationLinkTermination.GetDescription();
            DisplayOrder = associationLinkTermination.DisplayOrder;
            PictureKey = associationLinkTermination.PictureKey;
            StyleKey = associationLinkTermination.StyleKey;
        }
    }
}
