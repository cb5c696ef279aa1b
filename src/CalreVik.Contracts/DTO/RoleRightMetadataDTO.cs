/*
 * Holds the rights of one role on one metadata type and field category under the contract name
 * RoleRightMetadata, through four bool flags for read, delete, edition and extended edition.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "RoleRightMetadata")]
    [DebuggerDisplay("RoleRightMetadataDTO Id={Id}")]
    public class RoleRightMetadataDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long RoleId { get; set; }
        [DataMember]
        public long MetadataTypeId { get; set; }
        [DataMember]
        public long FieldCategoryId { get; set; }
        /// <summary>
        /// Each Allow flag reads false when a payload omits it, since none is nullable.
        /// </summary>
        [DataMember]
        public bool AllowRead { get; set; }
        [DataMember]
        public bool AllowDelete { get; set; }
        [DataMember]
        public bool AllowEdition { get; set; }
        [DataMember]
        public bool AllowExtendedEdition { get; set; }
    }

}
