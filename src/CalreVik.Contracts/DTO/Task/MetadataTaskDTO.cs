/*
 * Serializes a link between a metadata item and a task under the contract name "MetadataTask"; all
 * three ids are nullable.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Task;

[DebuggerDisplay("MetadataTaskDTO Id={Id}")]
[DataContract(Name = "MetadataTask")]
public class MetadataTaskDTO
{
    [DataMember] public long? Id         { get; set; }
    [DataMember] public long? MetadataId { get; set; }
    [DataMember] public long? TaskId     { get; set; }
}
