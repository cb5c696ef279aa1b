/*
 * Carries one CSV-imported metadata instance with its type, domain, composite key, ancestry and
 * searched mapping-rule ancestry keys.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.Import;

public class MetadataInstanceImportCsv
{
    public MetadataInstance Metadata { get; set; }
    public string MetadataTypeInternalName { get; set; }
    public long MetadataTypeId { get; set; }
    public long DomainId { get; set; }
    public string CompositeKey { get; set; }
    public MetadataInstanceAncestry Ancestry { get; set; }

    public List<string> AllSearchedMappingRuleAncestryKeys { get; set; }

    public MetadataInstanceImportCsv()
    {
        // Starts empty, so keys can be added without a null check.
        AllSearchedMappingRuleAncestryKeys = new List<string>();
    }
}
