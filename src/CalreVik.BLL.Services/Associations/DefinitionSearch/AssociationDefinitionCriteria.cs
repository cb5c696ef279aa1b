/*
 * Builds an in-memory filter over association definitions from optional flags and element
 * criteria. The constructor's defaults drop deleted definitions but keep data-quality and
 * invisible ones. WherePredicate starts from a predicate that matches everything and ANDs one
 * clause for each flag that is set. Each added element criteria must be met by at least one of the
 * definition's element definitions. A null ShowMetadataTypeInPortalMenu adds no clause.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Framework.Criteria;

namespace CalreVik.BLL.Services.Associations.DefinitionSearch;

public class AssociationDefinitionCriteria : IWherePredicate<AssociationDefinition>
{
    public AssociationDefinitionCriteria()
    {
        LinkTypes = new List<AssociationLinkType>();
        Elements = new List<AssociationDefinitionElementCriteria>();
        ExcludeDeletedDefinitions = true;
        ExcludeDataQuality = false;
        ExcludeInvisible = false;
    }

    public IEnumerable<AssociationLinkType> LinkTypes { get; set; }

    public bool ExcludeDeletedDefinitions { get; set; }

    public bool ExcludeDataQuality { get; set; }

    public bool ExcludeInvisible { get; set; }

    public bool OnlyVisibleInPortalPage { get; set; }

    public bool? ShowMetadataTypeInPortalMenu { get; set; }

    public bool SelfAssociationsOnly { get; set; }

    public bool DataQualityAssociationsOnly { get; set; }

    public IEnumerable<AssociationDefinitionElementCriteria> Elements { get; }

    /// <summary>
    /// The cast holds because the constructor assigns a List and Elements has no setter, so the
    /// instance is always that List.
    /// </summary>
    public void AddElement(AssociationDefinitionElementCriteria element)
    {
        ((List<AssociationDefinitionElementCriteria>)Elements).Add(element);
    }

    public Func<AssociationDefinition, bool> WherePredicate()
    {
        // Seeded with true so that criteria with no flags and no elements let every definition
        // through.
        var predicate = PredicateBuilderFunc.New<AssociationDefinition>(true);

        if (ExcludeDeletedDefinitions)
        {
            predicate = predicate.And(ad => !ad.IsDeleted);
        }

        if (ExcludeDataQuality)
        {
            predicate = predicate.And(ad => !ad.IsDataQuality);
        }

        if (ExcludeInvisible)
        {
            predicate = predicate.And(ad => ad.IsVisible);
        }

        if (LinkTypes.Any())
        {
            // The ids sequence is lazy, so LinkTypes is enumerated again each time the returned
            // predicate runs.
            var ids = LinkTypes.Select(l => l.Id);
            predicate = predicate.And(ad => ids.Contains(ad.AssociationLinkTypeId));
        }

        if (DataQualityAssociationsOnly)
        {
            predicate = predicate.And(ad => ad.IsDataQuality);
        }

        if (OnlyVisibleInPortalPage)
        {
            predicate = predicate.And(ad => ad.ShowInPortalPage);
        }

        if (SelfAssociationsOnly)
        {
            predicate = predicate.And(ad => ad.IsSelfAssociation);
        }

        foreach (AssociationDefinitionElementCriteria elementDefinitionCriteria in Elements)
        {
            // Each criteria gets its own Any clause, so one element definition may satisfy several
            // criteria at once.
            predicate = predicate.And(ad => ad.ElementDefinitions.Any(elementDefinitionCriteria.WherePredicate()));
        }

        if (ShowMetadataTypeInPortalMenu.HasValue)
        {
            // Compares a bool with a bool?, so true matches only when ShowInPortalMenu is true on
            // at least one element's metadata type.
            predicate = predicate.And(ad =>
                ad.ElementDefinitions.Any(ed => ed.MetadataType.ShowInPortalMenu == ShowMetadataTypeInPortalMenu));
        }

        return predicate;
    }
}
