/*
 * Declares name-based get and get-or-create calls for association link types and terminations; a
 * termination is created under a link type given as a long id.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IAssociationParametersSeedingOperations {

        AssociationLinkTerminationsRecord GetOrCreateAssociationLinkTermination(string name, string description, long linkTypeId, int? order);

        AssociationLinkTerminationsRecord GetAssociationLinkTermination(string name);

        AssociationLinkTypesRecord GetOrCreateAssociationLinkType(string name, string description, int? order);

        AssociationLinkTypesRecord GetAssociationLinkType(string name);
    }
}
