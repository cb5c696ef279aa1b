/*
 * Extension queries over association instance elements that match each element by its metadata id,
 * its metadata's type, or the link termination of its element definition.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Collections.Extends;

public static class AssociationInstanceElementEnumerableExtensions
{
    public static IEnumerable<AssociationInstanceElement> FindOtherMetadata(this IEnumerable<AssociationInstanceElement> elements, MetadataInstance metadataToExclude)
    {
        return elements.Where(aie => aie.MetadataId != metadataToExclude.Id);
    }

    /// <summary>
    /// True only when one element matches both the metadata id and the termination id; every
    /// element visited must have a non-null ElementDefinition.
    /// </summary>
    public static bool ExistElement(this IEnumerable<AssociationInstanceElement> elements, MetadataInstance metadata, AssociationLinkTermination linkTermination)
    {
        foreach (AssociationInstanceElement e in elements)
        {
            if (e.MetadataId == metadata.Id && e.ElementDefinition.AssociationLinkTerminationId == linkTermination.Id)
            {
                return true;
            }
        }

        return false;
    }

    public static IEnumerable<AssociationInstanceElement> FindByMetadataType(this IEnumerable<AssociationInstanceElement> elements, MetadataType metadataType)
    {
        return elements.Where(e => e.Metadata.MetadataTypeId == metadataType.Id);
    }

    /// <summary>
    /// Returns null when no element sits at that termination; with several, the first in sequence
    /// order wins.
    /// </summary>
    public static long? FindMetadataIdByLinkTerminationId(this IEnumerable<AssociationInstanceElement> elements, long? linkTerminationId)
    {
        AssociationInstanceElement firstOrDefault = elements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTerminationId == linkTerminationId);
        return firstOrDefault?.MetadataId;
    }
}
