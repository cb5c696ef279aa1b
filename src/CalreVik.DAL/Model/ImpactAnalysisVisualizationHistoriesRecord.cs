/*
 * Records one viewing of an impact analysis, with an optional time and viewing user;
 * ImpactAnalysisId is required. The key is VisualizationId, so EntityId is null and IsNew true
 * while it is 0.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;

[DebuggerDisplay("ImpactAnalysisVisualizationHistoriesRecord Id={VisualizationId}")]
public class ImpactAnalysisVisualizationHistoriesRecord : IKeyedEntity
{
    public ImpactAnalysisVisualizationHistoriesRecord()
    {
    }

    public long VisualizationId { get; set; }
    public long ImpactAnalysisId { get; set; }
    public Nullable<DateTime> VisualizationTime { get; set; }
    public Nullable<long> VisualizationUserId { get; set; }

    public virtual ImpactAnalysisRecord ImpactAnalysis { get; set; }
    public virtual UsersRecord Users { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => VisualizationId != default ? VisualizationId : null;
}
