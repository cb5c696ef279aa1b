/*
 * Declares the operations on association instances: creating them from ids or loaded metadata,
 * updating, saving singly or in lists, deleting, logical deletion, restoring after metadata
 * deletion, and lookups for reference data and the field shown in impact analysis. Several take an
 * optional scheduleExecutionId that defaults to null.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Users;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Associations.AssociationInstanceManagement
{
    public interface IAssociationInstanceManagementService
    {
        /// <summary>
        /// The delete methods take an IUserInfos, while create, save and update take a plain user
        /// id.
        /// </summary>
        AssociationInstanceResult DeleteAssociationInstance(
            long associationInstanceId,
            IUserInfos user,
            long? scheduleExecutionId = null);

        /// <summary>
        /// checkPortalRefresh defaults to false.
        /// </summary>
        IEnumerable<AssociationInstanceResult> DeleteAssociationInstanceList(
            List<long> associationInstances,
            IUserInfos user,
            long? scheduleExecutionId = null,
            bool checkPortalRefresh = false);

        /// <summary>
        /// This CreateNewAssociation overload works from nullable metadata ids; the one below takes
        /// MetadataInstance objects and adds a userId.
        /// </summary>
        AssociationInstance CreateNewAssociation(
            long? metadataIdToAssociate,
            long? initialMetadataId,
            AssociationDefinition associationDefinition,
            long? linkTerminationOfMetadataToAssociate);

        /// <summary>
        /// Plural form of the id-based overload: several metadata ids against one initial metadata
        /// and definition, returning an IList.
        /// </summary>
        IList<AssociationInstance> CreateNewAssociations(
            IEnumerable<long> metadataIdsToAssociate,
            long? initialMetadataId,
            AssociationDefinition associationDefinition,
            long? linkTerminationOfMetadataToAssociate);

        AssociationInstance CreateNewAssociation(
            MetadataInstance metadataToAssociate,
            MetadataInstance initialMetadata,
            AssociationDefinition associationDefinition,
            long? linkTerminationOfMetadataToAssociate,
            long? userId);

        AssociationInstance UpdateAssociation(
            AssociationInstance associationInstance,
            long? userId,
            long? scheduleExecutionId = null);

        /// <summary>
        /// Unlike the other save and create methods, needs non-nullable link termination and user
        /// ids, and returns a result instead of an instance; filterOnNavigationRoles defaults to
        /// true.
        /// </summary>
        AssociationInstanceResult SaveWithoutFieldValues(
            AssociationDefinition associationDefinition,
            MetadataInstance initialMetadata,
            MetadataInstance metadataToAssociate,
            long linkTerminationOfMetadataToAttach,
            long userId,
            long? scheduleExecutionId = null,
            bool filterOnNavigationRoles = true);

        void SaveList(IList<AssociationInstance> associationInstances, long? userId);
        void Save(AssociationInstance associationInstance, long? userId);

        /// <summary>
        /// One optional Deletion, null by default, is passed for the whole list.
        /// </summary>
        void LogicalDelete(
            IList<AssociationInstance> associations,
            long? userId,
            Deletion deletion = null);

        /// <summary>
        /// Groups associations by metadata id and takes a dictionary of Deletion objects, also
        /// keyed by long.
        /// </summary>
        void LogicalDelete(
            Dictionary<long, List<AssociationInstance>> associationsByMetadataId,
            long? userId,
            Dictionary<long, Deletion> deletions);

        long? GetMetadataTaggedAsReferenceData(AssociationInstance associationInstance);

        Field GetFieldToDisplayIntoImpactAnalysis(AssociationInstance associationInstance);
        /// <summary>
        /// Takes a map from metadata id to a nullable long and returns a list of results.
        /// </summary>
        List<AssociationInstanceResult> RestoreAssociationsForMetadataInstances(Dictionary<long, long?> metadataDeletions, long userId);
    }
}
