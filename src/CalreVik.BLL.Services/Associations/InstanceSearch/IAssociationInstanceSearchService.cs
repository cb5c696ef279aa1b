/*
 * Declares lookups for association instances. Each lookup is keyed by one of these: metadata ids,
 * link-termination ids or names, a composite key string, a definition, or a search criteria
 * object. Existence checks between metadata instances sit alongside them. Most calls return lists
 * of AssociationInstance, while a few return metadata ids, a single MetadataInstance, a bool or a
 * dictionary keyed by long. Optional deletionId parameters default to null, and
 * GetAllForDefinition defaults excludeDeleted to true, so callers that omit them get those values.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Criteria;

namespace CalreVik.BLL.Services.Associations.InstanceSearch;

public interface IAssociationInstanceSearchService
{
    List<AssociationInstance> GetAssociationsFromMetadataAndLinkTerminations(List<long> metadataIds, List<long> linkTerminationIds, long? deletionId = null);

    List<AssociationInstance> GetAssociationsFromMetadataAndLinkTerminationNames(List<long> metadataIds, List<string> linkTerminationNames, long? deletionId = null);

    IList<AssociationInstance> GetAllForCriteria(AssociationInstanceSearchCriteria associationInstanceCriteria);

    IList<AssociationInstance> GetByCompositeKey(string associationCompositeKey);

    IList<AssociationInstance> GetByMetadataIds(List<long> metadataIds);

    IList<AssociationInstance> GetByMetadataIdAndDeletionId(long metadataId, long? deletionId);

    /// <summary>
    /// Returns a dictionary keyed by long with a list of association instances per entry, rather
    /// than one flat list like GetByMetadataIds.
    /// </summary>
    Dictionary<long, List<AssociationInstance>> GetForMetadataIdsToDelete(List<long> metadataIds);
    
    List<long> GetAssociatedMetadataIdsForGivenMetadataId(MetadataInstance metadata);

    IList<AssociationInstance> GetAllForDefinition(AssociationDefinition associationDefinition, bool excludeDeleted = true);

    bool AssociationInstanceExistsFor(AssociationDefinition associationDefinition, IEnumerable<MetadataInstance> metadataInstances);

    MetadataInstance MetadataInstanceHasAlreadyParent(AssociationDefinition associationDefinition, MetadataInstance metadataInstance);

    bool MetadataInstancesAlreadyAssociated(MetadataInstance metadataInstanceFrom, MetadataInstance metadataInstanceTo);

    AssociationInstance FindSingleAssociationInstance(AssociationDefinition associationDefinition, IEnumerable<MetadataInstance> metadataInstances);

    /// <summary>
    /// Overloaded: this form takes metadata instances and the next takes their ids as longs.
    /// FindSingleAssociationInstance takes the same inputs but returns one instance.
    /// </summary>
    List<AssociationInstance> FindAllExistingAssociationInstance(AssociationDefinition associationDefinition, IEnumerable<MetadataInstance> metadataInstances);

    List<AssociationInstance> FindAllExistingAssociationInstance(AssociationDefinition associationDefinition, IEnumerable<long> metadataInstanceIds);

    IList<ParentChildMetadataResult> FindAllChildMetadataInstances(IList<long> parentMetadataIds, MetadataRightFilter rightFilter, MetadataType metadataType);
    
    IList<AssociationInstance> GetAllForDefinitionFromDb(IList<AssociationDefinition> associationDefinitions);
}
