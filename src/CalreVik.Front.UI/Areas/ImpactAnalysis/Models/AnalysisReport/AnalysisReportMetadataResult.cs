/*
 * Plain data holder for one metadata entry in an analysis report: nullable Id and DomainId,
 * required type and category ids, and a label.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models.AnalysisReport;

public class AnalysisReportMetadataResult
{
    public long? Id { get; set; }

    public long? DomainId { get; set; }

    public long MetadataTypeId { get; set; }

    public string Label { get; set; }

    public long MetadataCategoryId { get; set; }
}
