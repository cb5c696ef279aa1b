/*
 * Describes which element definitions of an association count as a match. A null property, or an
 * empty PossibleLinkTerminations, leaves its own condition open. All the set conditions must hold
 * together.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Criteria;

namespace CalreVik.BLL.Services.Associations.DefinitionSearch;

public class AssociationDefinitionElementCriteria : IWherePredicate<AssociationElementDefinition>
{
    public AssociationDefinitionElementCriteria(
        MetadataType metadataType = null,
        AssociationLinkTermination linkTermination = null,
        IEnumerable<AssociationLinkTermination> possibleLinkTerminations = null,
        MetadataFamily metadataFamily = null)
    {
        MetadataType = metadataType;
        LinkTermination = linkTermination;
        PossibleLinkTerminations = possibleLinkTerminations;
        MetadataFamily = metadataFamily;
    }

    public MetadataType MetadataType { get; set; }

    public AssociationLinkTermination LinkTermination { get; set; }

    public IEnumerable<AssociationLinkTermination> PossibleLinkTerminations { get; set; }

    public MetadataFamily MetadataFamily { get; set; }

    public Func<AssociationElementDefinition, bool> WherePredicate()
    {
        // The lambda reads the properties when it runs, not when it is created, so later changes
        // to this object alter its result. The family check goes through
        // ade.MetadataType.MetadataCategory, which must therefore be loaded. If LinkTermination
        // has Id 3 and PossibleLinkTerminations holds Ids 1 and 2, no element matches.
        return (AssociationElementDefinition ade) => (MetadataType == null || ade.MetadataTypeId == MetadataType.Id) &&
                                                     (LinkTermination == null ||
                                                      ade.AssociationLinkTerminationId == LinkTermination.Id) &&
                                                     (PossibleLinkTerminations == null ||
                                                      !PossibleLinkTerminations.Any() ||
                                                      PossibleLinkTerminations.Select(p => p.Id)
                                                          .Contains(ade.AssociationLinkTerminationId)) &&
                                                     (MetadataFamily == null ||
                                                      ade.MetadataType.MetadataCategory.MetadataFamilyId ==
                                                      MetadataFamily.Id);
    }
}
