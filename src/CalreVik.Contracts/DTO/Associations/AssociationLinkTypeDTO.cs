
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// Association Link Type DTO
    ///
    /// all relationship can have 4 lifetime cycle
    ///
    /// 1 - Single ended Target - 1-0 - Single ended Source - mandatory
    /// 2   Double ended Target - n-m - Double ended Source
    /// 3   Zero ended Target - 0-0 - Zero ended Source - optional
    /// 4   Undefined ended? - ?-? - Undefined ended?
    /// </summary>
    [DebuggerDisplay("AssociationLinkTypeDTO Id={Id}")]
    [DataContract(Name = "AssociationLinkType")]
    public class AssociationLinkTypeDTO
    {
        /// <summary>
        /// Gets or sets Id of this entity
        /// </summary>
        [DataMember]
        public long? Id { get; set; }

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
        ///
        /// This field indicates the order in which to display Association link types.
        /// </summary>
        /// <value>
        /// The display order.
        /// </value>
        [DataMember]
        public int? DisplayOrder { get; set; }
    }
}
