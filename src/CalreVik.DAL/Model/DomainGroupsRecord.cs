using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'DomainGroups'.
/// </summary>
[DebuggerDisplay("DomainGroupsRecord Id={DomainGroupId}")]
public class DomainGroupsRecord : IKeyedEntity
{
    public DomainGroupsRecord()
    {
        // The set starts empty so that domains can be added to a new group before it is saved.
        DomainInDomainGroups = new HashSet<DomainInDomainGroupsRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved group for IsNew and EntityId.
    /// </summary>
    public long DomainGroupId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public int? DisplayOrder { get; set; }

    public virtual ICollection<DomainInDomainGroupsRecord> DomainInDomainGroups { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return DomainGroupId == default(long) ? null : (long?)DomainGroupId; } }

    #endregion
}
