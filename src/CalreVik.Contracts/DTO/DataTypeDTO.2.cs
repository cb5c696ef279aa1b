/*
 * Carries one 'DataType' row through a data contract serializer under the contract name
 * "DataType". Its five members serialize in alphabetical order, because none sets an Order. The
 * debugger shows each instance by its Id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'DataType'.
    /// </summary>
    [DebuggerDisplay("DataTypeDTO Id={Id}")]
    [DataContract(Name = "DataType")]
    public class DataTypeDTO
    {
        /// <summary>
        /// Id is nullable, so an instance can be sent with no key. A null is written as a nil
        /// element rather than left out.
        /// </summary>
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String InternalName { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        [DataMember]
        public Boolean InternalDataType { get; set; }
    }
}
