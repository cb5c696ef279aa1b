using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'Deletions'.
/// </summary>
[DebuggerDisplay("DeletionsRecord Id={DeletionId}")]
public class DeletionsRecord : IKeyedEntity
{
    /// <summary>
    /// Zero marks an unsaved batch, and each batch groups the rows that were logically deleted
    /// together.
    /// </summary>
    public long DeletionId { get; set; } // Primary Key
    public long DeleteTypeId { get; set; }
    /// <summary>
    /// This is null when the deletion was not produced by a schedule execution.
    /// </summary>
    public long? ScheduleExecutionId { get; set; }

    public virtual DeleteTypesRecord DeleteType { get; set; }

    public virtual ScheduleExecutionHistoriesRecord ScheduleExecution { get; set; }

    /// <summary>
    /// Unlike the other records, these collections are not created in a constructor, so they stay
    /// null until they are loaded or assigned.
    /// </summary>
    public virtual ICollection<FieldValuesRecord> FieldValues { get; set; }

    public virtual ICollection<MetadataRecord> Metadata { get; set; }

    public virtual ICollection<AssociationsRecord> Associations { get; set; }

    public virtual ICollection<TagAssignmentsRecord> TagAssignments { get; set; }

    public virtual ICollection<MetadataCommentsRecord> UserComments { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return DeletionId == default(long) ? null : (long?)DeletionId; } }

    #endregion
}
