using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'ActionTracking'.
/// </summary>
[DebuggerDisplay("ActionTrackingRecord Id={ActionTrackingId}")]
public class ActionTrackingRecord : IKeyedEntity
{
    /// <summary>
    /// The constructor is left empty because this record owns no collection navigations that need
    /// creating.
    /// </summary>
    public ActionTrackingRecord()
    {
    }

    /// <summary>
    /// A value of zero means the row has not been saved yet, so EntityId returns null and IsNew
    /// returns true.
    /// </summary>
    public long ActionTrackingId { get; set; }
    public long SessionId { get; set; }
    public long ContextId { get; set; }
    /// <summary>
    /// This is null when the action did not concern a single metadata item, which is why Metadata
    /// is nullable as well.
    /// </summary>
    public long? MetadataId { get; set; }
    public string? SearchContent { get; set; }
    public string UrlAction { get; set; }
    public DateTime CreationTime { get; set; }

    public virtual SessionsRecord? Sessions { get; set; }

    public virtual ContextsRecord? Contexts { get; set; }

    public virtual MetadataRecord? Metadata { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return ActionTrackingId == default(long) ? null : (long?)ActionTrackingId; } }

    #endregion
}
