/*
 * Holds one association row: its definition id, optional event trigger, state and deletion ids,
 * composite key and elements signature strings, and creation, update and delete stamps, with a
 * reference to each related record. The constructor starts seven child collections empty. IsNew
 * and EntityId are derived from AssociationId alone, so an id of 0 means not yet stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'Associations'.
/// </summary>
[DebuggerDisplay("AssociationsRecord Id={AssociationId}")]
public class AssociationsRecord : IKeyedEntity, ILogicalDeleteEntity
{
    /// <summary>
    /// Starting every collection as an empty HashSet lets callers add children to a freshly
    /// constructed association without null checks.
    /// </summary>
    public AssociationsRecord()
    {
        ActionsHistories = new HashSet<ActionsHistoriesRecord>();
        AssociationElements = new HashSet<AssociationElementsRecord>();
        FieldValues = new HashSet<FieldValuesRecord>();
        MetadataComments = new HashSet<MetadataCommentsRecord>();
        MetadataStatesHistories = new HashSet<MetadataStatesHistoriesRecord>();
        ScheduleExecutionResults = new HashSet<ScheduleExecutionResultsRecord>();
        TagAssignments = new HashSet<TagAssignmentsRecord>();
    }

    public long AssociationId { get; set; } // Primary Key
    public long AssociationDefinitionId { get; set; }
    public long? EventTriggerId { get; set; }
    public long? StateId { get; set; }
    public string CompositeKey { get; set; }
    public string ElementsSignature { get; set; }
    public DateTime CreationTime { get; set; }
    /// <summary>
    /// Unlike the update and delete user ids, CreationUserId is not nullable, so an unset value
    /// stays 0 rather than null.
    /// </summary>
    public long CreationUserId { get; set; }
    public DateTime? UpdateTime { get; set; }
    public long? UpdateUserId { get; set; }
    public DateTime? DeleteTime { get; set; }
    public long? DeleteUserId { get; set; }
    public long? DeletionId { get; set; }

    public virtual AssociationDefinitionsRecord AssociationDefinitions { get; set; }

    /// <summary>
    /// Users, Users1 and Users2 are three UsersRecord references, and their numbered names do not
    /// show which of the creation, update or delete user ids each one pairs with.
    /// </summary>
    public virtual UsersRecord Users2 { get; set; }

    public virtual UsersRecord Users { get; set; }

    public virtual EventTriggersRecord EventTriggers { get; set; }

    public virtual StatesRecord States { get; set; }

    public virtual UsersRecord Users1 { get; set; }

    public virtual DeletionsRecord Deletion { get; set; }

    public virtual ICollection<ActionsHistoriesRecord> ActionsHistories { get; set; }

    public virtual ICollection<AssociationElementsRecord> AssociationElements { get; set; }

    public virtual ICollection<FieldValuesRecord> FieldValues { get; set; }

    public virtual ICollection<MetadataCommentsRecord> MetadataComments { get; set; }

    public virtual ICollection<MetadataStatesHistoriesRecord> MetadataStatesHistories { get; set; }

    public virtual ICollection<ScheduleExecutionResultsRecord> ScheduleExecutionResults { get; set; }

    public virtual ICollection<TagAssignmentsRecord> TagAssignments { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssociationId == default(long) ? null : (long?)AssociationId; } }

    #endregion
}
