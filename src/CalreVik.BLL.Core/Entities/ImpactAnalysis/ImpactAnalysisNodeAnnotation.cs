/*
 * Free-text annotation node with content and pixel size. Json.NET writes FontSize as the enum
 * member name, not its number.
 */
using CalreVik.Framework.ImpactAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public class ImpactAnalysisNodeAnnotation : ImpactAnalysisNodeBase
{
    public string Content { get; set; }

    public long Width { get; set; }

    public long Height { get; set; }

    [JsonConverter(typeof(StringEnumConverter))]
    public FontSizeImpactAnalysisEnum FontSize { get; set; }
}
