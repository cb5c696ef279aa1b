/*
 * Carries one 'MetadataType' row under the contract name "MetadataType". It links optionally to a
 * metadata category and a portal menu link type, and holds display keys and ordering. It also
 * holds flags for portal menu presence, comments, visibility, list columns and reference data.
 * With no Order set, its members serialize alphabetically.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'MetadataType'.
    /// </summary>
    [DebuggerDisplay("MetadataTypeDTO Id={Id}")]
    [DataContract(Name = "MetadataType")]
    public class MetadataTypeDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public Int64? MetadataCategoryId { get; set; }
        /// <summary>
        /// Both foreign keys here are nullable, so a type can be sent without a category or a
        /// portal link type.
        /// </summary>
        [DataMember]
        public Int64? PortalMenuAssociationLinkTypeId { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public String PictureKey { get; set; }
        [DataMember]
        public String StyleKey { get; set; }
        [DataMember]
        public Boolean ShowInPortalMenu { get; set; }
        /// <summary>
        /// PortalDisplayOrder is separate from DisplayOrder, so the same type can sort differently
        /// in the portal menu and elsewhere. Both can be null.
        /// </summary>
        [DataMember]
        public Int32? PortalDisplayOrder { get; set; }
        [DataMember]
        public Boolean AllowComments { get; set; }
        [DataMember]
        public Boolean IsVisible { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        [DataMember]
        public String Color { get; set; }
        /// <summary>
        /// The four Show...InList flags are independent. Each deserializes as false when absent.
        /// </summary>
        [DataMember]
        public Boolean ShowCreationUserInList { get; set; }
        [DataMember]
        public Boolean ShowCreationTimeInList { get; set; }
        [DataMember]
        public Boolean ShowUpdateUserInList { get; set; }
        [DataMember]
        public Boolean ShowUpdateTimeInList { get; set; }
        [DataMember]
        public Boolean IsReferenceData { get; set; }
    }
}
