/*
 * Serializable record of a link termination that belongs to a link type, with an internal name and
 * description, a display order, and picture and style keys.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    [DebuggerDisplay("AssociationLinkTerminationDTO Id={Id}")]
    [DataContract(Name = "AssociationLinkTermination")]
    public class AssociationLinkTerminationDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? AssociationLinkTypeId { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        /// <summary>
        /// The order is nullable, so null means no order was set, which is distinct from zero.
        /// </summary>
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public string PictureKey { get; set; }
        [DataMember]
        public string StyleKey { get; set; }
    }
}
