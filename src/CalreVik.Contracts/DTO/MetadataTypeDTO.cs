/*
 * Describes a metadata type for transfer under the contract name MetadataType: links to a category
 * and a portal menu association link type, name and description, picture, style and colour keys,
 * display orders for the portal and elsewhere, and a set of feature and list-display flags. Only
 * members marked DataMember are serialized, and in this class that is every property.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MetadataType")]
    [DebuggerDisplay("MetadataTypeDTO Id={Id}")]
    public class MetadataTypeDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? MetadataCategoryId { get; set; }
        [DataMember]
        public long? PortalMenuAssociationLinkTypeId { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public string PictureKey { get; set; }
        [DataMember]
        public string StyleKey { get; set; }
        /// <summary>
        /// Every bool member here is non-nullable, so any flag missing from a payload deserializes
        /// to false.
        /// </summary>
        [DataMember]
        public bool ShowInPortalMenu { get; set; }
        /// <summary>
        /// PortalDisplayOrder and DisplayOrder are separate nullable ints, so either can be set
        /// without the other.
        /// </summary>
        [DataMember]
        public int? PortalDisplayOrder { get; set; }
        [DataMember]
        public bool AllowComments { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public bool ShowCreationUserInList { get; set; }
        [DataMember]
        public bool ShowCreationTimeInList { get; set; }
        [DataMember]
        public bool ShowUpdateUserInList { get; set; }
        [DataMember]
        public bool ShowUpdateTimeInList { get; set; }
        [DataMember]
        public bool IsReferenceData { get; set; }
        [DataMember]
        public bool EnableRanking { get; set; }
        [DataMember]
        public bool UsedForAiSearch { get; set; }
        [DataMember]
        public bool UsedForDataMarketplace { get; set; }
        [DataMember]
        public bool DetectedByBrowserExtension { get; set; }
    }

}
