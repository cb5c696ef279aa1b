using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

/// <summary>
/// What a saved impact analysis diagram holds, stored as JSON in ImpactAnalysisInstance.ContentDataJson.
/// MetadataTypeIds and DomainIds are the older format, now carried by Parameters.
/// </summary>
public class ImpactAnalysisContentData
{
    public List<ImpactAnalysisNodeData> Nodes { get; set; }

    public List<ImpactAnalysisLinkData> Links { get; set; }

    public List<ImpactAnalysisNodeAnnotation> Annotations { get; set; }

    public List<ImpactAnalysisNodeLogicalGroup> LogicalGroups { get; set; }

    public ImpactAnalysisParameters Parameters { get; set; }

    public List<long> MetadataTypeIds { get; set; }

    public List<long> DomainIds { get; set; }

    public string Position { get; set; }

    public string Scale { get; set; }

    public string GetSerializeContent()
    {
        return JsonConvert.SerializeObject(this);
    }
}
