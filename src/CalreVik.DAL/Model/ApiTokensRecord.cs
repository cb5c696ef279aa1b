/*
 * Holds one API token row for a user: its name, type, creation and expiration dates, revoked and
 * extension-usage flags, and a User reference. IsNew and EntityId are derived from TokenId alone.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'ApiTokens'.
/// </summary>
[DebuggerDisplay("ApiTokensRecord Id={TokenId}")]
public class ApiTokensRecord : IKeyedEntity
{
    public long TokenId { get; set; } // Primary Key
    public long UserId { get; set; }
    public string TokenName { get; set; }
    public string Type { get; set; }
    public DateTime CreationDate { get; set; }
    public DateTime ExpirationDate { get; set; }
    public bool Revoked { get; set; }
    public bool ExtensionUsage { get; set; }

    public virtual UsersRecord User { get; set; }

    public bool IsNew { get { return !EntityId.HasValue; } }
    /// <summary>
    /// A TokenId of 0 gives null, so IsNew is true; a TokenId of 42 gives 42, so IsNew is false.
    /// </summary>
    public long? EntityId { get { return TokenId == default(long) ? null : (long?)TokenId; } }
}
