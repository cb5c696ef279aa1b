/*
 * Links a metadata instance's composite key and type to an optional parent, forming an ancestry
 * chain.
 */
namespace CalreVik.BLL.Services.Meta.Import;

public class MetadataInstanceAncestry
{
    public MetadataInstanceAncestry()
    {
    }

    public string CompositeKey { get; set; }
    public string MetadataTypeInternalName { get; set; }
    public long MetadataTypeId { get; set; }
    public MetadataInstanceAncestry Parent { get; set; }
}
