/*
 * Carries one 'FieldCategory' row under the contract name "FieldCategory". It holds naming,
 * visibility and update flags plus creation and deletion stamps. It has no logic, so every rule
 * about these values lives with whoever fills or reads the instance.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'FieldCategory'.
    /// </summary>
    [DebuggerDisplay("FieldCategoryDTO Id={Id}")]
    [DataContract(Name = "FieldCategory")]
    public class FieldCategoryDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        /// <summary>
        /// UserUpdatable and IsVisible are plain Booleans, so when a payload leaves them out they
        /// deserialize as false.
        /// </summary>
        [DataMember]
        public Boolean UserUpdatable { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Boolean IsVisible { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        /// <summary>
        /// CreationTime and CreationUserId are separate nullables. Setting one does not set the
        /// other.
        /// </summary>
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public Int64? CreationUserId { get; set; }
        /// <summary>
        /// DeleteTime and DeleteUserId are both nullable and set independently. Nothing in this
        /// class keeps the pair consistent.
        /// </summary>
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public Int64? DeleteUserId { get; set; }
    }
}
