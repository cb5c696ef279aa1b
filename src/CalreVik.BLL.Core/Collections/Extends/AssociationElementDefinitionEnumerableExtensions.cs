/*
 * Extension queries over association element definitions, matching each definition by its link
 * termination id or its metadata type id, either to exclude one or to find the first match.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Core.Collections.Extends;

public static class AssociationElementDefinitionEnumerableExtensions
{
    /// <summary>
    /// Deferred: the filter runs, and terminationToExclude.Id is read, only when the result is
    /// enumerated.
    /// </summary>
    public static IEnumerable<AssociationElementDefinition> FindOtherTerminations(this IEnumerable<AssociationElementDefinition> definitions, AssociationLinkTermination terminationToExclude)
    {
        return definitions.Where(aed => aed.AssociationLinkTerminationId != terminationToExclude.Id);
    }

    public static IEnumerable<AssociationElementDefinition> FindOtherMetadataTypes(this IEnumerable<AssociationElementDefinition> definitions, MetadataType metadataTypeToExclude)
    {
        return definitions.Where(aed => aed.MetadataTypeId != metadataTypeToExclude.Id);
    }

    /// <summary>
    /// Returns the first definition of that type, or null when none matches; type must not be null
    /// since its Id is read immediately.
    /// </summary>
    public static AssociationElementDefinition FindByMetadataType(this IEnumerable<AssociationElementDefinition> definitions, MetadataType type)
    {
        return definitions.FirstOrDefault(aed => aed.MetadataTypeId == type.Id);
    }

    public static AssociationElementDefinition FindByMetadataTypeId(this IEnumerable<AssociationElementDefinition> definitions, long? typeId)
    {
        return definitions.FirstOrDefault(aed => aed.MetadataTypeId == typeId);
    }
}
