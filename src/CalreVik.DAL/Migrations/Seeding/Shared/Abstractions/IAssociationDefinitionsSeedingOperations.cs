/*
 * Declares lookup and get-or-create of association definitions between metadata types, either as
 * two types with one link termination each or as a list of AssociationDefinitionElement entries;
 * the creating calls also need a UsersRecord.
 */
using CalreVik.DAL.Migrations.Types.Associations;
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IAssociationDefinitionsSeedingOperations {

        IEnumerable<AssociationDefinitionsRecord> GetDefaultAssociationDefinitions();

        /// <summary>
        /// The flags default to not hierarchical, showInPortal false and visible; interface
        /// defaults are applied at the call site from this declaration.
        /// </summary>
        AssociationDefinitionsRecord GetOrCreateAssociationDefinition(MetadataTypesRecord metadataType1, MetadataTypesRecord metadataType2, AssociationLinkTerminationsRecord termination1, AssociationLinkTerminationsRecord termination2, UsersRecord user, bool hierarchicalChild = false, bool hierarchicalSource = false, bool showInPortal = false, bool isVisible = true);

        AssociationDefinitionsRecord GetAssociationDefinition(MetadataTypesRecord metadataType1, MetadataTypesRecord metadataType2, AssociationLinkTerminationsRecord termination1, AssociationLinkTerminationsRecord termination2);

        AssociationDefinitionsRecord GetOrCreateAssociationDefinitionNElements(IEnumerable<AssociationDefinitionElement> elements, UsersRecord user, bool showInPortal = false, bool isVisible = true);

        AssociationDefinitionsRecord GetAssociationDefinitionNElements(IEnumerable<AssociationDefinitionElement> elements);
    }
}
