/*
 * Declares the look-ups that return association definitions, either one definition or a sequence,
 * chosen by metadata types, link types, link terminations, a criteria object, portal use or
 * hierarchy direction. No shared state or call order is declared. Every member receives its
 * filters as arguments, apart from the three parameterless listings.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.DefinitionSearch
{
    /// <summary>
    /// Look-ups of association definitions by metadata type, link type and visibility.
    /// </summary>
    public interface IAssociationDefinitionSearchService
    {
        /// <summary>
        /// By default deleted definitions are left out while data-quality and invisible ones are
        /// kept.
        /// </summary>
        IEnumerable<AssociationDefinition> FindAssociationDefinitionsRelatedTo(
                      MetadataType metadataType, bool excludeDeleted = true, bool excludeDataQuality = false, bool excludeInvisible = false);

        /// <summary>
        /// Takes only a metadata type, without the exclusion flags of the related look-up above.
        /// </summary>
        IEnumerable<AssociationDefinition> GetAutoAssociationsForMetadataType(MetadataType metadataType);

        /// <summary>
        /// All filtering travels in the AssociationDefinitionCriteria object instead of separate
        /// parameters.
        /// </summary>
        IEnumerable<AssociationDefinition> FindAssociationDefinitions(AssociationDefinitionCriteria criteria);

        /// <summary>
        /// With no parameters, this cannot narrow the result by type, link type or visibility.
        /// </summary>
        IEnumerable<AssociationDefinition> GetAllAssociationDefinitions();

        IEnumerable<AssociationDefinition> FindAssociationDefinitionsBetweenMetadataTypes(IEnumerable<MetadataType> metadataTypes);

        /// <summary>
        /// The argument order is parent type, then child type. It returns one definition, not a
        /// sequence.
        /// </summary>
        AssociationDefinition FindAssociationDefinitionByMetadataTypesAndLinkType(MetadataType metadataTypeParent,
            MetadataType metadataTypeChild, AssociationLinkType associationLinkType);

        /// <summary>
        /// Despite the plural name, this returns a single definition. Deleted associations are kept
        /// by default, the opposite of the related look-up's default.
        /// </summary>
        AssociationDefinition FindAssociationDefinitionsByAssociationElementDefinitions(IEnumerable<MetadataType> metadataTypes,
                    IEnumerable<AssociationLinkTermination> associationLinkTerminations, AssociationLinkType associationLinkType, bool excludeDeletedAssociations = false);

        IEnumerable<AssociationDefinition> FindAssociationDefinitionsForDataQuality();

        /// <summary>
        /// Accepts several link types for one metadata type, where the parent-and-child look-up
        /// takes just one.
        /// </summary>
        IEnumerable<AssociationDefinition> FindAssociationDefinitionsByMetadataTypeAndLinkType(
           MetadataType metadataType, IEnumerable<AssociationLinkType> linkTypes);

        /// <summary>
        /// The name is singular, but the return type is a sequence.
        /// </summary>
        IEnumerable<AssociationDefinition> FindDataQualityAssociationDefinitionForMetadataType(MetadataType metadataType);

        /// <summary>
        /// Takes the same argument as the look-up between metadata types.
        /// </summary>
        IEnumerable<AssociationDefinition> FindAssociationDefinitionsBetweenMetadataTypesWithoutSelfAssociations(
                    IEnumerable<MetadataType> metadataTypes);

        /// <summary>
        /// excludeVisibility is true by default in these three look-ups.
        /// </summary>
        AssociationDefinition GetSourceTargetAssociationDefinitionFor(MetadataType sourceMetadataType, MetadataType targetMetadataType, bool excludeVisibility = true);

        AssociationDefinition GetParentChildAssociationDefinitionFor(MetadataType parentMetadataType,
            MetadataType childMetadataType, bool excludeVisibility = true);

        /// <summary>
        /// The arguments are first and second rather than parent and child, since the link is
        /// neutral.
        /// </summary>
        AssociationDefinition GetNeutralAssociationDefinitionFor(MetadataType firstMetadataType, MetadataType secondMetadataType, bool excludeVisibility = true);

        IEnumerable<AssociationDefinition> GetParentOrSourceAssociationDefinitions(MetadataType metadataType);

        /// <summary>
        /// The parameter name reads "exlude"; named arguments must use that exact spelling.
        /// </summary>
        IEnumerable<AssociationDefinition> GetActiveAssociationDefinition(bool exludeDataQuality = true);

        /// <summary>
        /// The only member here that returns a concrete List rather than IEnumerable or a single
        /// definition.
        /// </summary>
        List<AssociationDefinition> GetAssociationDefinitionsForFavorites();

        /// <summary>
        /// The portal flag has no default, so every caller must pass it.
        /// </summary>
        IEnumerable<AssociationDefinition> GetFuncAssociationDefinitions(MetadataType metadataType, List<AssociationLinkTermination> authorizedAssociationLinkTerminations, bool onlyVisibleInPortal);

        /// <summary>
        /// The search direction picks whether parent or child definitions are returned for the
        /// hierarchy.
        /// </summary>
        IEnumerable<AssociationDefinition> GetAssociationDefinitionForHierarchy(MetadataType metadataType, AssociationHierarchySearchDirection searchDirection);

        IEnumerable<AssociationDefinition> GetAssociationDefinitionsUsedInPortal(MetadataType metadataType);
        IEnumerable<AssociationDefinition> GetPortalMenuAutoAssociationsForMetadataType(MetadataType metadataType);
    }
}
