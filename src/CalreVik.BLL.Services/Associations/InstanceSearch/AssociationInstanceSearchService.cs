/*
 * Finds association instances by metadata ids, link terminations, association definitions or
 * composite key. Most lookups run in two steps: the element service returns the instance elements
 * that match, their association ids are collected and deduplicated, and the instance service then
 * loads the full instances from the database. The other lookups build an AssociationCriteria and
 * hand it to the instance service's GetAllFor, or to the repository directly. The constructor
 * looks up the "Parent" link termination once and caches it in a field, which the child-metadata
 * search relies on.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.BLL.Services.Associations.InstanceSearch;

public class AssociationInstanceSearchService : IAssociationInstanceSearchService
{
    private readonly IAssociationInstanceService _associationInstanceService;
    private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
    private readonly IMetadataInstanceService _metadataInstanceService;

    /// <summary>
    /// Used only by GetAllForDefinitionFromDb, which reads records straight from the repository
    /// instead of going through the instance service.
    /// </summary>
    private readonly IAssociationsRecordRepository _repository;
    private readonly IAssociationInstanceElementService _associationInstanceElementService;

    /// <summary>
    /// Turns the raw repository records from GetAllForDefinitionFromDb into BLL association
    /// instances.
    /// </summary>
    private readonly AssociationsRecordDALToBLLMapper _mapper;

    public AssociationInstanceSearchService(
        IAssociationInstanceService associationInstanceService,
        IAssociationLinkTerminationService associationLinkTerminationService,
        IMetadataInstanceService metadataInstanceService,
        IAssociationsRecordRepository associationsRecordRepository,
        IAssociationInstanceElementService associationInstanceElementService,
        AssociationsRecordDALToBLLMapper mapper)
    {
        _associationInstanceService = associationInstanceService;
        _associationLinkTerminationService = associationLinkTerminationService;
        _metadataInstanceService = metadataInstanceService;
        _repository = associationsRecordRepository;
        _associationInstanceElementService = associationInstanceElementService;
        _mapper = mapper;

        // Runs in the constructor so that _parentTermination is filled before
        // FindAllChildMetadataInstances reads it with the null-forgiving operator.
        Prepare();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Holds the cached "Parent" link termination. It is set only by Prepare.
    /// </summary>
    private AssociationLinkTermination? _parentTermination;

    public List<AssociationInstance> GetAssociationsFromMetadataAndLinkTerminations(List<long> metadataIds,
        List<long> linkTerminationIds, long? deletionId = null)
    {
        // An association that matches on several elements yields one element per match, so
        // Distinct is needed to load it once. For example, elements (association 7, metadata 1)
        // and (association 7, metadata 2) give [7].
        var associationIds = _associationInstanceElementService
            .GetByMetadataIdsAndLinkTerminationIds(metadataIds, linkTerminationIds)
            .Select(ai => ai.AssociationId!.Value)
            .Distinct()
            .ToList();

        // When deletionId is null, it is passed on to the instance service unchanged.
        return _associationInstanceService.GetByIdsFromDataBase(associationIds, deletionId);
    }

    public List<AssociationInstance> GetAssociationsFromMetadataAndLinkTerminationNames(List<long> metadataIds,
        List<string> linkTerminationNames, long? deletionId = null)
    {
        // Turns the termination names into ids, then follows the same path as
        // GetAssociationsFromMetadataAndLinkTerminations. Each termination returned must have an
        // Id, or .Value throws.
        var linkTerminationIds = _associationLinkTerminationService.GetByNames(linkTerminationNames)
            .Select(lt => lt.Id!.Value).ToList();
        var associationIds = _associationInstanceElementService
            .GetByMetadataIdsAndLinkTerminationIds(metadataIds, linkTerminationIds)
            .Select(ai => ai.AssociationId!.Value).Distinct().ToList();
        return _associationInstanceService.GetByIdsFromDataBase(associationIds, deletionId);
    }

    private void Prepare()
    {
        // The ??= queries only while the field is null. Prepare is called only from the
        // constructor, so the lookup runs once per service instance.
        _parentTermination ??= _associationLinkTerminationService.GetByName("Parent");
    }

    public IList<AssociationInstance> GetByCompositeKey(string associationCompositeKey)
    {
        // The composite key is the only criterion set, so every other filter keeps its default.
        var critera = new AssociationCriteria
        {
            CompositeKey = associationCompositeKey
        };
        return _associationInstanceService.GetAllFor(critera);
    }

    public IList<AssociationInstance> GetByMetadataIds(List<long> metadataIds)
    {
        // Distinct keeps an association from being requested twice when it holds elements for more
        // than one of the given metadata ids.
        var associationIds =
            _associationInstanceElementService.GetByMetadataIds(metadataIds).Select(ae => ae.AssociationId!.Value)
                .Distinct().ToList();
        return _associationInstanceService.GetByIdsFromDataBase(associationIds, null);
    }

    public IList<AssociationInstance> GetByMetadataIdAndDeletionId(long metadataId, long? deletionId)
    {
        var associationInstanceElements = _associationInstanceElementService
            .GetByMetadataIds(new List<long> { metadataId });
        // Unlike GetByMetadataIds, these ids are not deduplicated before the database load.
        var associationIds = associationInstanceElements
            .Select(ae => ae.AssociationId!.Value).ToList();
        return _associationInstanceService.GetByIdsFromDataBase(associationIds, deletionId);
    }

    public List<long> GetAssociatedMetadataIdsForGivenMetadataId(MetadataInstance metadata)
    {
        // Collects every element of the loaded associations except the elements of the given
        // metadata itself. For example, if metadata 5 sits in associations {5,8} and {5,9}, the
        // result is [8,9]. A metadata id linked through two associations appears twice.
        var associatedMetadataIds = GetByMetadataIds(new List<long> { metadata.Id!.Value }).SelectMany(a =>
            a.InstanceElements.Where(ae => ae.MetadataId != metadata.Id)).ToList();
        return associatedMetadataIds.Select(ae => ae.MetadataId!.Value).ToList();
    }

    /// <summary>
    /// Builds a map from metadata id to the loaded associations that contain it. Metadata ids with
    /// no loaded association get no key.
    /// </summary>
    public Dictionary<long, List<AssociationInstance>> GetForMetadataIdsToDelete(List<long> metadataIds)
    {
        Dictionary<long, List<AssociationInstance>> result = new();
        // DistinctBy keeps only the first element for each association. If association 7 has
        // elements for requested metadata 1 and 2, only the first one seen counts, so 7 is listed
        // under a single metadata key.
        var associationInstanceElements =
            _associationInstanceElementService.GetByMetadataIds(metadataIds).DistinctBy(ae => ae.AssociationId);
        var associationIds = associationInstanceElements.Select(ae => ae.AssociationId!.Value).ToList();
        // Keys the loaded instances by Id for the lookups below. Two instances with the same Id
        // would make ToDictionary throw.
        var associationInstances =
            _associationInstanceService.GetByIdsFromDataBase(associationIds, null)
                .ToDictionary(a => a.Id);


        // Groups the deduplicated elements by metadata id, so each key maps to the association ids
        // found for that metadata.
        foreach (var associationInstance in associationInstanceElements
                     .GroupBy(ae => ae.MetadataId!.Value).ToDictionary(g => g.Key,
                         g => g.Select(ae => ae.AssociationId).ToList()))
        {
            List<AssociationInstance?> associationsForMetadata = new();
            foreach (var associationId in associationInstance.Value)
            {
                // Skips association ids that the database load did not return.
                if (associationInstances.ContainsKey(associationId)) associationsForMetadata.Add(associationInstances[associationId]);
            }

            // Leaves metadata with no loaded association out of the result instead of mapping it
            // to an empty list.
            if (associationsForMetadata.Any()) result.Add(associationInstance.Key, associationsForMetadata);
        }

        return result;
    }

    public IList<AssociationInstance> GetAllForCriteria(AssociationInstanceSearchCriteria associationInstanceCriteria)
    {
        if (associationInstanceCriteria == null) throw new ArgumentNullException(nameof(associationInstanceCriteria));

        var associationInstances = new List<AssociationInstance>();
        var repoCriteria = TransformBllToRepositoryCriteria(associationInstanceCriteria);
        // The instance service is queried only when at least one metadata instance id is given.
        // Without one, the result is an empty list, even if definitions or a composite key were
        // set.
        if (repoCriteria.MetadataInstanceIds.Any()) associationInstances = _associationInstanceService.GetAllFor(repoCriteria).ToList();
        // The right filter is applied in memory after the query. An association is kept only if
        // the predicate accepts the metadata id of every one of its elements.
        if (associationInstanceCriteria.RightFilter is not null)
        {
            Func<long, bool> rightFilter = associationInstanceCriteria.RightFilter!.WherePredicateById();
            associationInstances = associationInstances
                .Where(ai => ai.InstanceElements.All(m => rightFilter.Invoke(m.MetadataId!.Value)))
                .ToList();
        }

        return associationInstances;
    }

    /// <summary>
    /// Turns each BLL entity collection into a list of ids. A null or empty collection becomes an
    /// empty list. An entity without an Id makes .Value throw InvalidOperationException.
    /// </summary>
    private static AssociationCriteria TransformBllToRepositoryCriteria(
        AssociationInstanceSearchCriteria associationInstanceCriteria)
    {
        IList<long> linkTerminationIds = new List<long>();
        if (associationInstanceCriteria.AssociationLinkTerminations is not null &&
            associationInstanceCriteria.AssociationLinkTerminations.Any())
            linkTerminationIds =
                associationInstanceCriteria.AssociationLinkTerminations.Select(lt => lt.Id!.Value).ToList();

        IList<long> metadataInstanceIds = new List<long>();
        if (associationInstanceCriteria.MetadataInstances is not null &&
            associationInstanceCriteria.MetadataInstances.Any())
            metadataInstanceIds = associationInstanceCriteria.MetadataInstances.Select(lt => lt.Id!.Value).ToList();

        IList<long> exclusiveMetadataTypeIds = new List<long>();
        if (associationInstanceCriteria.ExclusiveMetadataTypes is not null &&
            associationInstanceCriteria.ExclusiveMetadataTypes.Any())
            exclusiveMetadataTypeIds =
                associationInstanceCriteria.ExclusiveMetadataTypes.Select(m => m.Id!.Value).ToList();

        IList<long> associationDefininitonIds = new List<long>();
        if (associationInstanceCriteria.AssociationDefinitions is not null &&
            associationInstanceCriteria.AssociationDefinitions.Any())
            associationDefininitonIds =
                associationInstanceCriteria.AssociationDefinitions.Select(ad => ad.Id!.Value).ToList();

        // RightFilter has no counterpart here; GetAllForCriteria applies it after the query.
        return new AssociationCriteria
        {
            LinkTerminationIds = linkTerminationIds,
            MetadataInstanceIds = metadataInstanceIds,
            ExclusiveMetadataTypeIds = exclusiveMetadataTypeIds,
            CompositeKey = associationInstanceCriteria.CompositeKey,
            AssociationDefinitionsIds = associationDefininitonIds,
            SearchOnAllMetadataInstances = associationInstanceCriteria.SearchOnAllMetadataInstances
        };
    }

    public IList<AssociationInstance> GetAllForDefinition(AssociationDefinition associationDefinition,
        bool excludeDeleted = true)
    {
        var criteria = new AssociationCriteria();

        // Filters on this single definition id alone. A definition without an Id makes .Value
        // throw.
        criteria.AssociationDefinitionsIds = IEnumerableTools.SingleItemAsList(associationDefinition.Id!.Value);

        return _associationInstanceService.GetAllFor(criteria);
    }

    public IList<AssociationInstance> GetAllForDefinitionFromDb(
        IList<AssociationDefinition> associationDefinitions)
    {
        var criteria = new AssociationCriteria
        {
            AssociationDefinitionsIds = associationDefinitions.Select(ad => ad.Id!.Value).ToList()
        };

        // Reads only non-deleted records, directly from the repository, and maps them with the
        // injected mapper.
        var records = _repository.GetNonDeletedByCriteria(criteria);
        return _mapper.MapList(records);
    }

    public bool AssociationInstanceExistsFor(AssociationDefinition associationDefinition,
        IEnumerable<MetadataInstance> metadataInstances)
    {
        // An association exists when FindSingleAssociationInstance finds at least one match.
        return FindSingleAssociationInstance(associationDefinition, metadataInstances) is not null;
    }

    public MetadataInstance? MetadataInstanceHasAlreadyParent(AssociationDefinition associationDefinition,
        MetadataInstance metadataInstance)
    {
        var criteria = new AssociationCriteria();
        // When the definition has no Id, no definition filter is added and associations of every
        // definition are searched.
        if (associationDefinition.Id != null)
            criteria.AssociationDefinitionsIds =
                IEnumerableTools.SingleItemAsList(associationDefinition.Id.Value);

        // The "Child" termination is looked up on every call. The null-forgiving access throws if
        // the lookup returns null.
        var childLinkTermination = _associationLinkTerminationService.GetByName("Child")!.Id;
        if (childLinkTermination != null)
            criteria.LinkTerminationIds = IEnumerableTools.SingleItemAsList(childLinkTermination.Value);

        if (metadataInstance.Id != null)
            criteria.AddMetadataInstanceId(metadataInstance.Id.Value);
        var associationInstances =
            _associationInstanceService.GetAllFor(criteria);
        if (!associationInstances.Any()) return null;

        // Returns the metadata on the other side of the first matching association. First throws
        // if that association has no element for a different metadata.
        return associationInstances.First().InstanceElements
            .First(ie => ie.MetadataId != metadataInstance.Id).Metadata;
    }

    public bool MetadataInstancesAlreadyAssociated(MetadataInstance metadataInstanceFrom,
        MetadataInstance metadataInstanceTo)
    {
        // Stays false when either instance has no Id, and no query is run in that case.
        var alreadyAssociated = false;
        var criteria = new AssociationCriteria();
        if (metadataInstanceFrom.Id.HasValue && metadataInstanceTo.Id.HasValue)
        {
            criteria.AddMetadataInstanceId(metadataInstanceFrom.Id.Value);
            criteria.AddMetadataInstanceId(metadataInstanceTo.Id.Value);
            var associationInstances = _associationInstanceService.GetAllFor(criteria);
            foreach (AssociationInstance? associationInstance in associationInstances)
            {
                var firstInstanceElement =
                    associationInstance.InstanceElements.FirstOrDefault(x => x.MetadataId == metadataInstanceFrom.Id);
                var secondInstanceElement =
                    associationInstance.InstanceElements.FirstOrDefault(x => x.MetadataId == metadataInstanceTo.Id);
                // Both ids must occur in the same association. The loop stops at the first
                // association that holds both.
                alreadyAssociated = firstInstanceElement is not null && secondInstanceElement is not null;
                if (alreadyAssociated) break;
            }
        }

        return alreadyAssociated;
    }

    public AssociationInstance? FindSingleAssociationInstance(AssociationDefinition associationDefinition,
        IEnumerable<MetadataInstance> metadataInstances)
    {
        // Goes through GetAllForCriteria, so if no metadata instances are given, the result is an
        // empty list and this method returns null.
        var criteria = new AssociationInstanceSearchCriteria();
        criteria.AddAssociationDefinition(associationDefinition);
        criteria.SearchOnAllMetadataInstances = true;
        criteria.ExcludeDeletedInstances = true;
        foreach (var metadataInstance in metadataInstances) criteria.AddMetadataInstance(metadataInstance);

        IList<AssociationInstance> existingAssociationsInstance = GetAllForCriteria(criteria);
        if (existingAssociationsInstance is null) return null;

        // When several associations match, the first one in the order the service returned them is
        // taken.
        return existingAssociationsInstance.FirstOrDefault();
    }

    public List<AssociationInstance> FindAllExistingAssociationInstance(
        AssociationDefinition associationDefinition,
        IEnumerable<MetadataInstance> metadataInstances)
    {
        // Builds the repository criteria directly, so unlike FindSingleAssociationInstance no
        // right filter is applied and an empty metadata list still triggers a query.
        // AssociationDefinitionsIds must already be an initialized list for Add to work.
        var abstractParentAssociationCriteria = new AssociationCriteria { SearchOnAllMetadataInstances = true };
        if (associationDefinition.Id != null)
            abstractParentAssociationCriteria.AssociationDefinitionsIds.Add(
                associationDefinition.Id
                    .Value);
        foreach (var metadataInstance in metadataInstances)
            abstractParentAssociationCriteria.AddMetadataInstanceId(metadataInstance.Id);
        return _associationInstanceService.GetAllFor(abstractParentAssociationCriteria).ToList();
    }

    public List<AssociationInstance> FindAllExistingAssociationInstance(
        AssociationDefinition associationDefinition,
        IEnumerable<long> metadataInstanceIds)
    {
        // Same query as the overload above, but it takes the metadata ids directly instead of
        // instances.
        var abstractParentAssociationCriteria = new AssociationCriteria { SearchOnAllMetadataInstances = true };
        if (associationDefinition.Id != null)
            abstractParentAssociationCriteria.AssociationDefinitionsIds.Add(
                associationDefinition.Id
                    .Value);
        foreach (var metadataInstanceId in metadataInstanceIds)
            abstractParentAssociationCriteria.AddMetadataInstanceId(metadataInstanceId);
        return _associationInstanceService.GetAllFor(abstractParentAssociationCriteria).ToList();
    }


    public IList<ParentChildMetadataResult> FindAllChildMetadataInstances(IList<long> parentMetadataIds,
        MetadataRightFilter rightFilter,
        MetadataType metadataType)
    {
        var instances = new List<ParentChildMetadataResult>();

        // The checks run in this order, so an empty id list is reported before a missing filter or
        // type.
        if (!parentMetadataIds.Any())
        {
            Logger.Error("The parent's metadata ids is required");
            throw new ArgumentException("The parent metadata ids are missing", nameof(IList<long>));
        }

        if (rightFilter is null)
        {
            Logger.Error("The metadata type's child is missing");
            throw new ArgumentException("The metadata right filter is missing", nameof(MetadataRightFilter));
        }

        if (metadataType is null)
        {
            Logger.Error("The metadata type's child is missing");
            throw new ArgumentException("The metadata type's child is missing", nameof(MetadataType));
        }

        // Loads the parent instances from the database. Each one becomes the
        // ParentMetadataInstance of its results, and one pass is made per parent below.
        var leftParentInstances =
            _metadataInstanceService
                .GetByIdsFromDataBase(parentMetadataIds.ToList());

        // Matches associations that contain the parents under the cached "Parent" termination and
        // whose elements all pass the right filter.
        AssociationInstanceSearchCriteria criteria = new()
        {
            MetadataInstances = leftParentInstances,
            AssociationLinkTerminations = IEnumerableTools.SingleItemAsList(_parentTermination!),
            RightFilter = rightFilter
        };

        // One query covers all parents. The loop below then assigns each association to the
        // parents it contains.
        var associationInstances = GetAllForCriteria(criteria);

        foreach (var parentMetadataInstance in leftParentInstances)
        {
            // Selects the associations in which this parent sits on an element whose termination's
            // InternalName is "Parent".
            Func<AssociationInstance, bool> metadataChildParentPredicate = x =>
                x.InstanceElements.Any(e =>
                    e.ElementDefinition.AssociationLinkTermination.InternalName == "Parent" &&
                    parentMetadataInstance.Id == e.MetadataId!.Value);

            // A child is any element whose metadata is not one of the requested parent ids and
            // whose MetadataType equals the requested type. With parents [1,2] and an association
            // {1 as Parent, 3 of that type}, the result holds the pair (child 3, parent 1).
            // Metadata 2 would never appear as a child.
            Func<AssociationInstance, IEnumerable<ParentChildMetadataResult>> selectManyClause = i =>
                i.InstanceElements.Where(p => !parentMetadataIds.Contains(p.MetadataId!.Value) &&
                                              p.Metadata!.MetadataType == metadataType).Select(m =>
                    new ParentChildMetadataResult
                    {
                        ChildMetadataInstance = m.Metadata!,
                        ParentMetadataInstance = parentMetadataInstance
                    });

            var metadataChildInstances = associationInstances
                .Where(metadataChildParentPredicate)
                .SelectMany(selectManyClause).ToList();

            // Results are appended parent by parent, in the order GetByIdsFromDataBase returned
            // the parents.
            instances.AddRange(metadataChildInstances);
        }

        return instances;
    }
}
