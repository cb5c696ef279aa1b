/*
 * Carries one 'RoleRightMetadata' row under the contract name "RoleRightMetadata". It joins a
 * role, a metadata type and a field category with four independent permission flags.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'RoleRightMetadata'.
    /// </summary>
    [DebuggerDisplay("RoleRightMetadataDTO Id={Id}")]
    [DataContract(Name = "RoleRightMetadata")]
    public class RoleRightMetadataDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// RoleId, MetadataTypeId and FieldCategoryId are non-nullable. A missing key arrives as 0,
        /// not null.
        /// </summary>
        [DataMember]
        public Int64 RoleId { get; set; }
        [DataMember]
        public Int64 MetadataTypeId { get; set; }
        [DataMember]
        public Int64 FieldCategoryId { get; set; }
        /// <summary>
        /// Each Allow flag is set on its own. AllowEdition true with AllowRead false is not
        /// rejected here.
        /// </summary>
        [DataMember]
        public Boolean AllowRead { get; set; }
        [DataMember]
        public Boolean AllowDelete { get; set; }
        [DataMember]
        public Boolean AllowEdition { get; set; }
        [DataMember]
        public Boolean AllowExtendedEdition { get; set; }
    }
}
