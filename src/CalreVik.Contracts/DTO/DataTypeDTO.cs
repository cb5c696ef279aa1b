/*
 * A data-type record serialized under the contract name DataType; every property is a DataMember,
 * and the debugger shows each instance by its Id.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "DataType")]
    [DebuggerDisplay("DataTypeDTO Id={Id}")]
    public class DataTypeDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public bool InternalDataType { get; set; }
    }

}
