/*
 * A named logical group drawn in the diagram, with a stacking ZIndex. Json.NET serializes
 * TextPosition as the enum member name rather than its number.
 */
using CalreVik.Framework.ImpactAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public class ImpactAnalysisNodeLogicalGroup : ImpactAnalysisNodeBase, IImpactAnalysisGroupableNode
{
    public string Name { get; set; }

    public string GroupKey { get; set; }

    public bool InLogicalGroup { get; set; }

    public int ZIndex { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public TextPositionImpactAnalysisEnum TextPosition { get; set; }
}
