
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// Association Definition DTO
    /// </summary>
    [DebuggerDisplay("AssociationDefinitionDTO Id={Id}")]
    [DataContract(Name = "AssociationDefinition")]
    public class AssociationDefinitionDTO
    {
        /// <summary>
        /// Gets or sets Id of this entity
        /// </summary>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the Associations link type identifier.
        /// </summary>
        /// <value>
        /// The Associations link type identifier.
        /// </value>
        [DataMember]
        public long? AssociationLinkTypeId { get; set; }

        /// <summary>
        /// Gets or sets the display order.
        ///
        /// This field indicates the order in which to display Association Definition.
        /// </summary>
        /// <value>
        /// The display order.
        /// </value>
        [DataMember]
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show in portal menu].
        ///
        /// This field indicates whether the Association Definition should be displayed in the portal menu tree.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show in portal menu]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool ShowInPortalMenu { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [User deletable].
        ///
        /// This field indicates whether the Association Definition should be deletable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [User deletable]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool UserDeletable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        ///
        /// This field indicates whether the Association Definition should be visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is data quality.
        ///
        /// This field indicates whether the Association Definition contains association of metadata type field.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is data quality; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsDataQuality { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [regroup in impact analysis].
        ///
        /// This field indicates whether the Association Definition contains elements of metadata type Cloud Delivery Model in the
        /// Adds area or normal impact analysis area.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [regroup in impact analysis]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool RegroupInImpactAnalysis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reference data.
        ///
        /// This field indicates whether the Association Definition contains elements of metadata type reference data set as a link
        /// termination.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is reference data; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsReferenceData { get; set; }

        /// <summary>
        /// Gets or sets the reference data link termination identifier.
        ///
        /// This field indicates the reference data link with other metadata type.
        /// </summary>
        /// <value>
        /// The reference data link termination identifier.
        /// </value>
        [DataMember]
        public long? ReferenceDataLinkTerminationId { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        [DataMember]
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the creation user id.
        /// </summary>
        /// <value>
        /// The creation user id.
        /// </value>
        [DataMember]
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Gets or sets the delete time.
        /// </summary>
        /// <value>
        /// The delete time.
        /// </value>
        [DataMember]
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// Gets or sets the delete user id.
        /// </summary>
        /// <value>
        /// The delete user id.
        /// </value>
        [DataMember]
        public long? DeleteUserId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [display FieldType for impact analysis].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [display FieldType for impact analysis]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool DisplayFieldForImpactAnalysis { get; set; }

        /// <summary>
        /// Gets or sets the field identifier for impact analysis.
        /// </summary>
        /// <value>
        /// The field identifier for impact analysis.
        /// </value>
        [DataMember]
        public long? FieldIdForImpactAnalysis { get; set; }
    }
}
