/*
 * Carries one 'UserGridOption' row under the contract name "UserGridOption". It ties a user and a
 * metadata type, and optionally an association definition, to one option string.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'UserGridOption'.
    /// </summary>
    [DebuggerDisplay("UserGridOptionDTO Id={Id}")]
    [DataContract(Name = "UserGridOption")]
    public class UserGridOptionDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// MetadataTypeId and UserId are non-nullable, so a missing value arrives as 0.
        /// </summary>
        [DataMember]
        public Int64 MetadataTypeId { get; set; }
        [DataMember]
        public Int64? AssociationDefinitionId { get; set; }
        [DataMember]
        public Int64 UserId { get; set; }
        /// <summary>
        /// Option is free text. Its format is not checked here.
        /// </summary>
        [DataMember]
        public String Option { get; set; }
    }
}
