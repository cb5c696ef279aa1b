/*
 * Stores an impact analysis for one metadata item: its description, content, a Published flag,
 * creation, update and deletion audit values, and the history of its visualizations. It implements
 * ILogicalDeleteEntity next to the nullable DeleteTime and DeleteUserId. Its visualization
 * collection starts as an empty HashSet.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("ImpactAnalysisRecord Id={ImpactAnalysisId}")]
public class ImpactAnalysisRecord : IKeyedEntity, ILogicalDeleteEntity
{
    public ImpactAnalysisRecord()
    {
        this.ImpactAnalysisVisualizationHistories = new HashSet<ImpactAnalysisVisualizationHistoriesRecord>();
    }

    public long ImpactAnalysisId { get; set; }
    public long MetadataId { get; set; }
    public string InternalDescription { get; set; }
    public string Content { get; set; }
    public DateTime CreationTime { get; set; }
    public long CreationUserId { get; set; }
    public Nullable<DateTime> UpdateTime { get; set; }
    public Nullable<long> UpdateUserId { get; set; }
    public Nullable<DateTime> DeleteTime { get; set; }
    public Nullable<long> DeleteUserId { get; set; }
    public bool Published { get; set; }

    /// <summary>
    /// Users, Users1 and Users2 are three distinct UsersRecord navigations beside the creation,
    /// update and delete user ids.
    /// </summary>
    public virtual UsersRecord Users { get; set; }
    public virtual UsersRecord Users1 { get; set; }
    public virtual MetadataRecord Metadata { get; set; }
    public virtual UsersRecord Users2 { get; set; }
    public virtual ICollection<ImpactAnalysisVisualizationHistoriesRecord> ImpactAnalysisVisualizationHistories { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => ImpactAnalysisId != default ? ImpactAnalysisId : null;
}
