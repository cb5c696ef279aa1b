/*
 * Describes one field definition for transfer under the contract name Field: the ids that tie it
 * to a metadata type, association definition, weighting, data type and field category, a set of
 * behaviour and display flags, an optional initial value and creation, update and deletion audit
 * stamps. Every property is a DataMember, and with no Order set the serializer writes them in
 * alphabetical order rather than declaration order.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "Field")]
    [DebuggerDisplay("FieldDTO Id={Id}")]
    public class FieldDTO
    {
        [DataMember]
        public long? Id { get; set; }
        /// <summary>
        /// Each link to another record is a nullable long, so a field can be sent with any of them
        /// left empty.
        /// </summary>
        [DataMember]
        public long? MetadataTypeId { get; set; }
        [DataMember]
        public long? AssociationDefinitionId { get; set; }
        [DataMember]
        public long? WeightingId { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public long? DataTypeId { get; set; }
        [DataMember]
        public long? FieldCategoryId { get; set; }
        /// <summary>
        /// Like every bool member of this class, this flag reads false when a payload omits it,
        /// since none of them is nullable.
        /// </summary>
        [DataMember]
        public bool EnableInitialValueUsage { get; set; }
        [DataMember]
        public bool IsTranslated { get; set; }
        [DataMember]
        public bool InsertOnly { get; set; }
        [DataMember]
        public bool IsEditable { get; set; }
        [DataMember]
        public bool IsMandatory { get; set; }
        /// <summary>
        /// Held as a string whatever DataTypeId points to; this class performs no conversion of it.
        /// </summary>
        [DataMember]
        public string InitialValue { get; set; }
        [DataMember]
        public bool IsPartOfCompositeKey { get; set; }
        [DataMember]
        public bool RefreshInitialValueOnUpdate { get; set; }
        [DataMember]
        public bool RequireExtendedEdition { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        [DataMember]
        public bool DisplayInList { get; set; }
        [DataMember]
        public bool IsMainLabel { get; set; }
        [DataMember]
        public bool UserDeletable { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
        [DataMember]
        public string ReferenceField { get; set; }
        [DataMember]
        public bool DisplayInAssociation { get; set; }
        [DataMember]
        public bool ApplyAutoComplete { get; set; }
        [DataMember]
        public bool UsedToOrderInPortal { get; set; }
    }

}
