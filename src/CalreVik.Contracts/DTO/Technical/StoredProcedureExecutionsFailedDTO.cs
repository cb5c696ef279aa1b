/*
 * Serializes a record of a failed stored procedure call under the contract name
 * "StoredProcedureExecutionsFailed". It keeps the schema, procedure name, parameter name, value
 * and type as strings, plus the error message and execution time. Its catch-up and deletion stamps
 * each pair a nullable time with a user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Technical;

[DebuggerDisplay("StoredProcedureExecutionsFailedDTO Id={Id}")]
[DataContract(Name = "StoredProcedureExecutionsFailed")]
public class StoredProcedureExecutionsFailedDTO
{
    [DataMember] public long?    Id              { get; set; }
    [DataMember] public string   Schema          { get; set; }
    [DataMember] public string   StoredProcedure { get; set; }
    [DataMember] public string   ParameterName   { get; set; }
    [DataMember] public string   Parameter       { get; set; }
    [DataMember] public string   ParameterType   { get; set; }
    [DataMember] public string   ErrorMessage    { get; set; }
    [DataMember] public DateTime?ExecutionTime   { get; set; }
    [DataMember] public DateTime?CatchUpTime     { get; set; }
    [DataMember] public long?    CatchUpUserId   { get; set; }
    [DataMember] public DateTime?DeleteTime      { get; set; }
    [DataMember] public long?    DeleteUserId    { get; set; }
}
