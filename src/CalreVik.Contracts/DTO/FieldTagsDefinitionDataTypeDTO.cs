/*
 * Pairs a field tags definition id with a data type id under the contract name
 * FieldTagsDefinitionDataType; all three ids are nullable longs, so any may be sent empty.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "FieldTagsDefinitionDataType")]
    [DebuggerDisplay("FieldTagsDefinitionDataTypeDTO Id={Id}")]
    public class FieldTagsDefinitionDataTypeDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? FieldTagsDefinitionId { get; set; }
        [DataMember]
        public long? DataTypeId { get; set; }
    }

}
