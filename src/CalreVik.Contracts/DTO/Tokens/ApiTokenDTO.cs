/*
 * Serializes an API token record under the contract name "UserToken" rather than the class name,
 * so serialized data and the debugger label both use UserToken. It holds the owner, token name, an
 * ApiAction type, creation and expiry dates, and revoked and extension flags.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using CalreVik.Contracts.Constants.API;

namespace CalreVik.Contracts.DTO.Tokens;

[DebuggerDisplay("UserTokenDTO Id={Id}")]
[DataContract(Name = "UserToken")]
public class ApiTokenDTO
{
    [DataMember] public long?   Id                { get; set; }
    [DataMember] public long    UserId            { get; set; }
    [DataMember] public string  TokenName         { get; set; }
    [DataMember] public ApiAction Type              { get; set; }
    [DataMember] public DateTime? CreationDate      { get; set; }
    [DataMember] public DateTime? ExpirationDate    { get; set; }
    [DataMember] public bool      Revoked           { get; set; }
    [DataMember] public bool      ExtensionUsage    { get; set; }
}
