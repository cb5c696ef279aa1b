using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'Contexts'.
/// </summary>
[DebuggerDisplay("ContextsRecord Id={ContextId}")]
public class ContextsRecord : IKeyedEntity
{
    public ContextsRecord()
    {
        // The set starts empty so that tracked actions can be attached to a new context without a
        // null check.
        ActionTracking = new HashSet<ActionTrackingRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved context for IsNew and EntityId.
    /// </summary>
    public long ContextId { get; set; }
    public string InternalName { get; set; }
    public int? DisplayOrder { get; set; }

    public virtual ICollection<ActionTrackingRecord> ActionTracking { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return ContextId == default(long) ? null : (long?)ContextId; } }

    #endregion
}
