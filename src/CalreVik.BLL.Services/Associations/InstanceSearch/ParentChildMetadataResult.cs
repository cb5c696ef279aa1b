/*
 * Holds an optional parent metadata instance paired with an optional child instance.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Associations.InstanceSearch;

public class ParentChildMetadataResult
{
    public MetadataInstance? ParentMetadataInstance { get; set; }
    public MetadataInstance? ChildMetadataInstance { get; set; }
}
