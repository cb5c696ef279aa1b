/*
 * Plain data for one link in an impact analysis diagram: its From and To endpoints with their
 * origins, category, type, displayed field value and reference-data details.
 */
namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public class ImpactAnalysisLinkData
{
    public long Id { get; set; }

    public string Category { get; set; }

    public string LinkType { get; set; }

    public bool IsReferenceData { get; set; }

    public string MetadataAsReferenceData { get; set; }

    public string TypeName { get; set; }

    public string From { get; set; }

    public string OriginFrom { get; set; }

    public string To { get; set; }

    public string OriginTo { get; set; }

    public string FieldValueDisplayed { get; set; }
}
