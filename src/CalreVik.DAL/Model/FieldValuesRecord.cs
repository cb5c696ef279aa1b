/*
 * Stores one value of a field, attached to a metadata item or an association (both ids nullable)
 * and optionally to a language. Besides the raw Value string it carries a full-text computed form
 * and an IsIndexed flag. It also holds creation and deletion audit values and optional links to a
 * schedule execution and a deletion record.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("FieldValuesRecord Id={FieldValueId}")]
public class FieldValuesRecord : IKeyedEntity, ILogicalDeleteEntity
{
    public FieldValuesRecord()
    {
        this.UpdateWorkflowFieldValues = new HashSet<UpdateWorkflowFieldValuesRecord>();
    }

    public long FieldValueId { get; set; }
    public long FieldId { get; set; }
    public Nullable<long> MetadataId { get; set; }
    public Nullable<long> AssociationId { get; set; }
    public Nullable<long> LanguageId { get; set; }
    public string Value { get; set; }
    public DateTime CreationTime { get; set; }
    public long CreationUserId { get; set; }
    public Nullable<DateTime> DeleteTime { get; set; }
    public Nullable<long> DeleteUserId { get; set; }
    public Nullable<long> ScheduleExecutionId { get; set; }
    public string FullTextComputedValue { get; set; }
    public bool IsIndexed { get; set; }
    public Nullable<long> DeletionId { get; set; }

    public virtual AssociationsRecord Associations { get; set; }
    /// <summary>
    /// Users and Users1 are two distinct UsersRecord navigations next to CreationUserId and
    /// DeleteUserId.
    /// </summary>
    public virtual UsersRecord Users { get; set; }
    public virtual UsersRecord Users1 { get; set; }
    public virtual FieldsRecord Fields { get; set; }
    public virtual LanguagesRecord Languages { get; set; }
    public virtual MetadataRecord Metadata { get; set; }
    public virtual DeletionsRecord Deletion { get; set; }
    public virtual ScheduleExecutionHistoriesRecord ScheduleExecutionHistories { get; set; }
    /// <summary>
    /// Starts as an empty HashSet from the constructor, so it is not null on a new instance unless
    /// it is reassigned.
    /// </summary>
    public virtual ICollection<UpdateWorkflowFieldValuesRecord> UpdateWorkflowFieldValues { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => FieldValueId != default ? FieldValueId : null;
}
