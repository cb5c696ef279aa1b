/*
 * Carries one 'Field' row under the contract name "Field". It links to a metadata type or an
 * association definition, a data type and a field category, and holds many Boolean behaviour
 * flags, a textual initial value and creation and deletion stamps. Members serialize
 * alphabetically, not in declaration order, since no Order is given. The class checks nothing, so
 * combinations such as IsMandatory with IsEditable false pass through unchanged.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'Field'.
    /// </summary>
    [DebuggerDisplay("FieldDTO Id={Id}")]
    [DataContract(Name = "Field")]
    public class FieldDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// MetadataTypeId and AssociationDefinitionId are both nullable. Either, both or neither
        /// may be filled; this class does not choose.
        /// </summary>
        [DataMember]
        public Int64? MetadataTypeId { get; set; }
        [DataMember]
        public Int64? AssociationDefinitionId { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        /// <summary>
        /// DataTypeId refers by number to a DataType row. No DataTypeDTO object is nested here, so
        /// the reader resolves it separately.
        /// </summary>
        [DataMember]
        public Int64? DataTypeId { get; set; }
        [DataMember]
        public Int64? FieldCategoryId { get; set; }
        /// <summary>
        /// EnableInitialValueUsage and InitialValue are separate members, so a value can be present
        /// while usage is off, or the reverse.
        /// </summary>
        [DataMember]
        public Boolean EnableInitialValueUsage { get; set; }
        [DataMember]
        public Boolean IsTranslated { get; set; }
        [DataMember]
        public Boolean InsertOnly { get; set; }
        [DataMember]
        public Boolean IsEditable { get; set; }
        [DataMember]
        public Boolean IsMandatory { get; set; }
        /// <summary>
        /// InitialValue is plain text whatever type DataTypeId names. For example, a numeric field
        /// still carries "0" as a string.
        /// </summary>
        [DataMember]
        public String InitialValue { get; set; }
        [DataMember]
        public Boolean IsPartOfCompositeKey { get; set; }
        /// <summary>
        /// RefreshInitialValueOnUpdate, like the other Boolean flags, deserializes as false when
        /// missing from the payload.
        /// </summary>
        [DataMember]
        public Boolean RefreshInitialValueOnUpdate { get; set; }
        [DataMember]
        public Boolean RequireExtendedEdition { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        [DataMember]
        public Boolean IsVisible { get; set; }
        [DataMember]
        public Boolean DisplayInList { get; set; }
        [DataMember]
        public Boolean IsMainLabel { get; set; }
        [DataMember]
        public Boolean UserDeletable { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public Int64? CreationUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public Int64? DeleteUserId { get; set; }
        /// <summary>
        /// ReferenceField is free text with no length or format rule here.
        /// </summary>
        [DataMember]
        public String ReferenceField { get; set; }
        [DataMember]
        public Boolean DisplayInAssociation { get; set; }
        [DataMember]
        public Boolean ApplyAutoComplete { get; set; }
    }
}
