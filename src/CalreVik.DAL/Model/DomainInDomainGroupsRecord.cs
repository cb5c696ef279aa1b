using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'DomainInDomainGroups'.
/// </summary>
[DebuggerDisplay("DomainInDomainGroupsRecord Id={DomainInDomainGroupsId}")]
public class DomainInDomainGroupsRecord : IKeyedEntity
{
    /// <summary>
    /// Zero marks an unsaved link row, and each row places one domain in one group.
    /// </summary>
    public long DomainInDomainGroupsId { get; set; } // Primary Key
    /// <summary>
    /// DomainId and DomainGroupId form the pair, and nothing in this record stops the same pair
    /// from appearing twice.
    /// </summary>
    public long DomainId { get; set; }
    public long DomainGroupId { get; set; }

    public virtual DomainsRecord Domains { get; set; }

    public virtual DomainGroupsRecord DomainGroups { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return DomainInDomainGroupsId == default(long) ? null : (long?)DomainInDomainGroupsId; } }

    #endregion
}
