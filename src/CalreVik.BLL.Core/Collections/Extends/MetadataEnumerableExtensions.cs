/*
 * Filters metadata instances to those whose type matches the key as decided by MetadataType.Is;
 * evaluation is deferred.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Collections.Extends;

public static class MetadataEnumerableExtensions
{
    public static IEnumerable<MetadataInstance> GetByMetadataTypeKey(this IEnumerable<MetadataInstance> list, string metadatypeKey)
    {
        return list.Where(m => m.MetadataType.Is(metadatypeKey));
    }
}
