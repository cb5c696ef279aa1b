/*
 * Looks up associations and related metadata instances for the mapping engine, either in the
 * in-memory schedule list and caches or through the search services against the database. The
 * database lookups find a metadata instance's neighbours by querying associations where the
 * instance sits at one link termination and taking the element at the other end. They then load
 * those instances through GetMetadataInstances, which puts current-domain instances first.
 * Parent-child association definitions are cached under a key built from both types' internal
 * names. Duplicate detection uses a dictionary keyed first by association definition id and then
 * by composite key.
 */
using System;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions;
using LightInject;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Returns the first scheduled association of the given definition where the first instance
        /// sits on the given termination and the second sits on any other termination. Swapping the
        /// two instances therefore searches the opposite direction.
        /// </summary>
        private AssociationInstance FindAssociationFromMetadataInstancesInScheduleLocalList(AssociationDefinition associationDefinition,
           MetadataInstance firstMetadataInstance, MetadataInstance secondMetadataInstance, long? linkTerminaisonIdToAssociate)
        {
            // Matching is by MetadataId, so an instance without an Id cannot match and null is
            // returned.
            if (firstMetadataInstance.Id.HasValue && secondMetadataInstance.Id.HasValue)
            {
                return ScheduleAssociationInstances
               .Where(ai => ai.AssociationDefinitionId == associationDefinition.Id)
               .Where(ai => ai.InstanceElements.Any(ie => ie.MetadataId == firstMetadataInstance.Id &&
                  ie.ElementDefinition.AssociationLinkTerminationId == linkTerminaisonIdToAssociate) &&
                  ai.InstanceElements.Any(ie => ie.MetadataId == secondMetadataInstance.Id &&
                  ie.ElementDefinition.AssociationLinkTerminationId != linkTerminaisonIdToAssociate))
               .FirstOrDefault();
            }
            return null;
        }
        /// <summary>
        /// Returns every scheduled association with any element pointing at the instance, whatever
        /// its definition or termination. It returns null, not an empty list, when the instance has
        /// no Id, so callers must test for null.
        /// </summary>
        private List<AssociationInstance> FindAssociationsFromMetadataInstancesInScheduleLocalList(MetadataInstance metadataInstance)
        {
            if (metadataInstance.Id.HasValue)
            {
                return ScheduleAssociationInstances
                    .Where(ai => ai.InstanceElements.Any(ie => ie.MetadataId == metadataInstance.Id)).ToList();
            }
            return null;
        }
        /// <summary>
        /// Queries AssociationInstanceSearchService by composite key rather than scanning
        /// ScheduleAssociationInstances. It returns the first match, or null when there is none.
        /// </summary>
        protected AssociationInstance FindAssociationHavingSameCompositeKeyInScheduleLocalList(string associationCompositeKey)
        {
            return AssociationInstanceSearchService.GetByCompositeKey(associationCompositeKey)
                .FirstOrDefault();
        }
        /// <summary>
        /// Returns true when the association built for the two instances is not yet among those to
        /// be saved. The out instance is always assigned and gets its CompositeKey set, so callers
        /// can use it whatever the result.
        /// </summary>
        protected bool NotFindAssociationInstanceInScheduleAssociationInstancesToBeSaved(MetadataInstance targetMetadataInstance,
            MetadataInstance sourceMetadataInstance, out AssociationInstance associationInstance, AssociationLinkTermination linkTermination = null)
        {
            AssociationDefinition associationDefinition;
            GetAssociationDefinitionAndAssociationInstance(targetMetadataInstance, sourceMetadataInstance, linkTermination,  out associationDefinition, out associationInstance);
            // The key must be computed before the lookups below, which compare by CompositeKey.
            associationInstance.CompositeKey = ComputeCompositeKey(associationInstance.FieldValues, associationInstance.InstanceElements);
            // No entry for the definition id means no instance of that definition is recorded, so
            // this one cannot be a duplicate.
            if (!AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary.ContainsKey(associationInstance.AssociationDefinitionId))
            {
                return true;
            }
            return !AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary[associationInstance.AssociationDefinitionId].ContainsKey(associationInstance.CompositeKey);
        }
        protected AssociationDefinition GetAssociationDefinition(MetadataType parentMetadataType, MetadataType childMetadataType)
        {
            AssociationDefinition associationDefinition;
            // For example, parent type "Table" and child type "Column" give the key
            // "parentChildTable@Column".
            string associationDefinitionKey = $"parentChild{parentMetadataType.InternalName}@{childMetadataType.InternalName}";
            if (tsdAssociationDefinition.ContainsKey(associationDefinitionKey))
            {
                associationDefinition = tsdAssociationDefinition[associationDefinitionKey];
            }
            else
            {
                associationDefinition = AssociationDefinitionSearchService.
                        GetParentChildAssociationDefinitionFor(parentMetadataType, childMetadataType, false);

                // After the first query for a type pair, later calls read the cache instead of the
                // search service. The method returns the freshly queried definition, not
                // GetOrAdd's result.
                tsdAssociationDefinition.GetOrAdd(associationDefinitionKey, associationDefinition);
            }
            return associationDefinition;
        }
        /// <summary>
        /// Chooses the lookup direction by comparing the given termination with the four
        /// termination properties using ==. A null instance, an instance without an Id, or an
        /// unmatched termination yields an empty list.
        /// </summary>
        protected IList<MetadataInstance> FindMetadataInDatabase(IIdentifiable metadataInstance, AssociationLinkTermination linkTermination)
        {
            if (metadataInstance == null || !metadataInstance.Id.HasValue)
            {
                return new List<MetadataInstance>();
            }
            if (linkTermination == ChildLinkTermination)
            {
                return FindChildrenMetadataListInDatabase(metadataInstance);
            }
            if (linkTermination == ParentLinkTermination)
            {
                return FindParentMetadataListInDatabase(metadataInstance);
            }
            if (linkTermination == SourceLinkTermination)
            {
                return FindSourceMetadataListInDatabase(metadataInstance);
            }
            if (linkTermination == TargetLinkTermination)
            {
                return FindTargetMetadataListInDatabase(metadataInstance);
            }
            return new List<MetadataInstance>();
        }
        /// <summary>
        /// This batch form handles only the child direction. Null or empty ids and any other
        /// termination give null rather than an empty dictionary.
        /// </summary>
        protected Dictionary<string, List<MetadataInstance>> FindMetadataInDatabase(List<long> metadataInstanceIds, AssociationLinkTermination linkTermination)
        {
            if(metadataInstanceIds == null || !metadataInstanceIds.Any())
            {
                return null;
            }
            if (linkTermination == ChildLinkTermination)
            {
                return FindChildrenMetadataInDatabase(metadataInstanceIds);
            }
            return null;
        }
        /// <summary>
        /// Finds associations where the given ids sit at the parent termination and loads every
        /// referenced instance in one call. It then maps each parent's uid-or-composite-key to its
        /// list of child instances.
        /// </summary>
        protected Dictionary<string, List<MetadataInstance>> FindChildrenMetadataInDatabase(List<long> metadataInstanceIds)
        {
            if (metadataInstanceIds == null || !metadataInstanceIds.Any())
            {
                return null;
            }
            // Passing the parent termination means each given id is matched in the parent role, so
            // the element on the other termination is the child.
            List<AssociationInstance> associationInstances = AssociationInstanceSearchService
                        .GetAssociationsFromMetadataAndLinkTerminations(metadataInstanceIds, new List<long> { ParentLinkTermination.Id.Value }).ToList();

            Dictionary<long?, MetadataInstance> metadataInstances = GetMetadataInstances(associationInstances
            .SelectMany(ai =>
            ai.InstanceElements.Select(ie => ie.MetadataId.Value)).Distinct().ToList()).ToDictionary(m => m.Id);

            // Example: associations (P1 parent, C1) and (P1 parent, C2) group under P1 into [C1,
            // C2], and the key becomes GetMetaDataUidOrCOmpositeKey(P1). ToDictionary throws if
            // two parents produce the same key, and the indexer throws if an id was not loaded.
            return
                associationInstances.GroupBy(ai =>
                ai.InstanceElements.First(ie => ie.ElementDefinition.AssociationLinkTerminationId == ParentLinkTermination.Id)
                    .MetadataId).ToDictionary(k => k.Key, v => v.Select(ai =>
                        ai.InstanceElements.First(ie =>
                        ie.ElementDefinition.AssociationLinkTerminationId != ParentLinkTermination.Id).MetadataId))
                        .ToDictionary(k => GetMetaDataUidOrCOmpositeKey(metadataInstances[k.Key]), v => v.Value.Select(id => metadataInstances[id]).ToList());
        }
        /// <summary>
        /// Fetches the instances by id and sorts current-domain instances first, then by position
        /// in the input list. Example: for ids [5, 3] with neither in the current domain the order
        /// is 5, 3; if only 3 is in the current domain it is 3, 5. IndexOf is linear, so the sort
        /// cost grows with the square of the list size.
        /// </summary>
        protected List<MetadataInstance> GetMetadataInstances(List<long> metadataInstanceIds)
        {
            return MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true).OrderByDescending(mi => mi.GetDomain()?.Id == CurrentDomain?.Id)
                    .ThenBy(mi => metadataInstanceIds.IndexOf(mi.Id.Value)).ToList();
        }
        /// <summary>
        /// Returns the children: associations where the instance holds the parent termination,
        /// taking the element on the other termination. GetValueOrThrow throws when that element
        /// has no MetadataId.
        /// </summary>
        protected IList<MetadataInstance> FindChildrenMetadataListInDatabase(IIdentifiable metadataInstance)
        {
            if (metadataInstance == null || !metadataInstance.Id.HasValue)
            {
                return null;
            }
            var metaIds = AssociationInstanceSearchService
                    .GetAssociationsFromMetadataAndLinkTerminations(new List<long>() { metadataInstance.Id.Value },
                    new List<long>() { ParentLinkTermination.Id.Value }).Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId !=
                    ParentLinkTermination.Id).MetadataId.GetValueOrThrow()).ToList();

            return GetMetadataInstances(metaIds);
        }
        /// <summary>
        /// Mirrors the child lookup. The instance is matched at the child termination and the
        /// opposite elements give its parents.
        /// </summary>
        private IList<MetadataInstance> FindParentMetadataListInDatabase(IIdentifiable metadataInstance)
        {
            if (metadataInstance == null || !metadataInstance.Id.HasValue)
            {
                return null;
            }
            var metaIds = AssociationInstanceSearchService
                .GetAssociationsFromMetadataAndLinkTerminations(new List<long>() { metadataInstance.Id.Value },
                    new List<long>() { ChildLinkTermination.Id.Value }).Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId !=
                        ChildLinkTermination.Id).MetadataId.GetValueOrThrow()).ToList();

            return GetMetadataInstances(metaIds);
        }
        /// <summary>
        /// The instance is matched at the source termination, and the elements on the other
        /// termination give its targets.
        /// </summary>
        private IList<MetadataInstance> FindTargetMetadataListInDatabase(IIdentifiable metadataInstance)
        {
            if (metadataInstance == null || !metadataInstance.Id.HasValue)
            {
                return null;
            }
            var metaIds = AssociationInstanceSearchService
                .GetAssociationsFromMetadataAndLinkTerminations(new List<long>() { metadataInstance.Id.Value },
                    new List<long>() { SourceLinkTermination.Id.Value }).Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId !=
                        SourceLinkTermination.Id).MetadataId.GetValueOrThrow()).ToList();

            return GetMetadataInstances(metaIds);
        }
    }
}
