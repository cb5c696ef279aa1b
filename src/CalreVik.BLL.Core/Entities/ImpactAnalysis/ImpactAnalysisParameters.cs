/*
 * Filter and display settings for an impact analysis. The constructor starts with empty metadata
 * type and domain id lists and puts link labels at Bottom, so a new instance has non-null lists.
 * The label mode is serialized by name.
 */
using CalreVik.Framework.ImpactAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public class ImpactAnalysisParameters
{
    public List<long> MetadataTypeIds { get; set; }

    public List<long> DomainIds { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public LinkLabelDisplayModeImpactAnalysisEnum LinkLabelDisplayMode { get; set; }

    public ImpactAnalysisParameters()
    {
        MetadataTypeIds = [];
        DomainIds = [];
        LinkLabelDisplayMode = LinkLabelDisplayModeImpactAnalysisEnum.Bottom;
    }
}
