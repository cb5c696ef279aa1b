
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// Association Link Termination DTO
    ///
    /// all relationship can have a different end at each side.
    /// </summary>
    [DebuggerDisplay("AssociationLinkTerminationDTO Id={Id}")]
    [DataContract(Name = "AssociationLinkTermination")]
    public class AssociationLinkTerminationDTO
    {
        /// <summary>
        /// Gets or sets Id of this entity
        /// </summary>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the Association link type identifier.
        /// </summary>
        /// <value>
        /// The Association link type identifier.
        /// </value>
        [DataMember]
        public long? AssociationLinkTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the internal.
        /// </summary>
        /// <value>
        /// The name of the internal.
        /// </value>
        [DataMember]
        public string InternalName { get; set; }

        /// <summary>
        /// Gets or sets the internal description.
        /// </summary>
        /// <value>
        /// The internal description.
        /// </value>
        [DataMember]
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets or sets the display order.
        /// This field indicates the order in which to display Association link termination.
        /// </summary>
        /// <value>
        /// The display order.
        /// </value>
        [DataMember]
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the picture key.
        /// Provides the picture css classes to be used.
        /// </summary>
        /// <value>
        /// The picture key.
        /// </value>
        [DataMember]
        public string PictureKey { get; set; }

        /// <summary>
        /// Gets or sets the style key.
        /// Provides the html style target to be used
        /// </summary>
        /// <value>
        /// The style key.
        /// </value>
        [DataMember]
        public string StyleKey { get; set; }
    }
}
