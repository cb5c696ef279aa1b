using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'AnalysisReportResults'.
/// </summary>
[DebuggerDisplay("AnalysisReportResults Id={AnalysisReportResultId}")]
public class AnalysisReportResultsRecord : IKeyedEntity
{
    /// <summary>
    /// Zero marks an unsaved record, because EntityId treats the default value as having no key.
    /// </summary>
    public long AnalysisReportResultId { get; set; }
    public long MetadataId { get; set; }
    public long? CreationUserId { get; set; }
    public DateTime CreationTime { get; set; }
    public string Result { get; set; }
    /// <summary>
    /// Duration is stored as ticks and may be null, for example 10,000,000 ticks equals one second.
    /// </summary>
    public long? DurationTimeTicks { get; set; }

    public virtual UsersRecord Users { get; set; }

    public virtual MetadataRecord Metadata { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AnalysisReportResultId == default(long) ? null : (long?)AnalysisReportResultId; } }

    #endregion
}
