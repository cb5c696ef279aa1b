/*
 * Defines the YAML model of a semantic layer: a named, described layer holding datasets that each
 * name a source. YamlDotNet writes members under the aliases given. The base class places name and
 * description first (Order 1 and 2), and each subclass's own list or source follows at Order 3.
 */
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace CalreVik.BLL.Services.Export.Entities.Yaml;

public abstract class OssieMetadataBase
{
    [YamlMember(Order = 1, Alias = "name")]
    public string? Name { get; set; }

    [YamlMember(Order = 2, Alias = "description")]
    public string? Description { get; set; }
}

public class OssieSemanticLayer : OssieMetadataBase
{
    /// <summary>
    /// Starts as an empty list, so a new layer has no null dataset list.
    /// </summary>
    [YamlMember(Order = 3, Alias = "datasets")]
    public List<OssieDataset> Datasets { get; set; } = new();
}

public class OssieDataset : OssieMetadataBase
{
    [YamlMember(Order = 3, Alias = "source")]
    public string? Source { get; set; }
}

public class OssieCustomExtension
{
    [YamlMember(Alias = "vendor_name")]
    public string? VendorName { get; set; }

    /// <summary>
    /// JSON string giving us additional info.
    /// </summary>
    [YamlMember(Alias = "data")]
    public string? Data { get; set; }
}
