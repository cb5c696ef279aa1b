/*
 * Describes a field tags definition for transfer under the contract name FieldTagsDefinition, with
 * a name, description, optional display order and an Enabled flag that reads false when a payload
 * omits it.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "FieldTagsDefinition")]
    [DebuggerDisplay("FieldTagsDefinitionDTO Id={Id}")]
    public class FieldTagsDefinitionDTO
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
        public bool Enabled { get; set; }
    }

}
