/*
 * Declares lookup and creation of association instances under an AssociationDefinitionsRecord.
 * There is a two-sided form with one MetadataRecord and one termination per side, and an N-element
 * form using AssociationElement entries. Lookups return a List, so several matches can come back,
 * while creation returns one AssociationsRecord.
 */
using CalreVik.DAL.Migrations.Types.Associations;
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IAssociationInstanceSeedingOperations {

        List<AssociationsRecord> GetAssociationInstance(AssociationDefinitionsRecord definition, MetadataRecord meta1, AssociationLinkTerminationsRecord termination1, MetadataRecord meta2, AssociationLinkTerminationsRecord termination2);

        AssociationsRecord GetOrCreateAssociationInstance(AssociationDefinitionsRecord definition, MetadataRecord meta1, AssociationLinkTerminationsRecord termination1, MetadataRecord meta2, AssociationLinkTerminationsRecord termination2, IEnumerable<FieldValuesRecord> fieldValues, UsersRecord user);

        AssociationsRecord GetOrCreateAssociationInstanceNMetadata(AssociationDefinitionsRecord definition, IEnumerable<AssociationElement> elements, IEnumerable<FieldValuesRecord> fieldValues, UsersRecord user);

        List<AssociationsRecord> GetAssociationInstanceNMetadata(AssociationDefinitionsRecord definition, IEnumerable<AssociationElement> elements);

        /// <summary>
        /// Takes List arguments rather than IEnumerable and is named for creation only, without a
        /// lookup.
        /// </summary>
        AssociationsRecord CreateAssociationInstanceNMetadata(AssociationDefinitionsRecord definition, List<AssociationElement> elements, List<FieldValuesRecord> fieldValues, UsersRecord user);

    }

}
