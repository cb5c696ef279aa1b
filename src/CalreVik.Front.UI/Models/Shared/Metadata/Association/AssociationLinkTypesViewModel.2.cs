using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association
{
    /// <summary>
    /// View model for the AssociationLinkType
    /// </summary>
    public class AssociationLinkTypesViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationLinkTypesViewModel" /> class.
        /// </summary>
        public AssociationLinkTypesViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the label name.
        /// </summary>
        public string LabelName { get; set; }

        /// <summary>
        /// Gets or sets the label description.
        /// </summary>
        public string LabelDescription { get; set; }

        /// <summary>
        /// Gets or sets the display order.
        /// </summary>
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Loads the specified type.
        /// </summary>
        /// <param name="associationLinkType">Type of the association link.</param>
        public void Load(AssociationLinkType associationLinkType)
        {
            Id = associationLinkType.Id;
            LabelName = associationLinkType.GetLabel();
            LabelDescription = associationLinkType.GetDescription();
            DisplayOrder = associationLinkType.DisplayOrder;
        }
    }
}
