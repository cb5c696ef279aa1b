/*
 * Caches one portal menu hierarchy per metadata type and drops cached menus when association
 * definitions, association instances or types change. GetMetadataInstanceHierarchyForMetadataType
 * builds a missing menu through the hierarchy service under a per-type lock, stores it, and
 * registers the type. Registering also records which self-association definition the menu is built
 * from, so later instance changes can be matched to the menus they affect. Invalidation only
 * removes cached entries; the next read rebuilds them.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Logging;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.Portal
{
    public class PortalMenuCalculationService : IPortalMenuCalculationService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationDefinitionService _associationDefinitionService;

        /// <summary>
        /// One lock object per metadata type id, created on demand and never removed, so two types
        /// can be built in parallel.
        /// </summary>
        private readonly ConcurrentDictionary<long, object> _locksByMetadataType;

        /// <summary>
        /// Types that have had a menu built at least once; ApplyChangeForType and
        /// ResetPortalMenuForMetadataTypes ignore any type not in this list.
        /// </summary>
        private ThreadSafeList<long> _portalMetadataTypeIds { get; set; }
        /// <summary>
        /// Chosen self-association definition id per type; a null value means an entry exists but
        /// no definition was chosen, and ApplyAssociationInstancesChanges then treats every
        /// self-association of that type as relevant.
        /// </summary>
        private ConcurrentDictionary<long, long?> _portalAssociationDefinitionIdsByMetadataType { get; set; }
        private ConcurrentDictionary<long, MetadataInstanceHierarchy<SimplifyAssociationInstance>> _portalMenuByMetadataType { get; set; }

        public PortalMenuCalculationService(IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IAssociationDefinitionSearchService associationDefinitionSearchService,
                                            IAssociationDefinitionService associationDefinitionService)
        {
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationDefinitionService = associationDefinitionService;

            _portalMenuByMetadataType = new ConcurrentDictionary<long, MetadataInstanceHierarchy<SimplifyAssociationInstance>>();
            _portalMetadataTypeIds = new ThreadSafeList<long>();
            _portalAssociationDefinitionIdsByMetadataType = new ConcurrentDictionary<long, long?>();
            _locksByMetadataType = new ConcurrentDictionary<long, object>();
        }

        public void RemoveMetadataTypesInPortal(List<long> metadataTypeIds)
        {
            foreach (var metadataTypeId in metadataTypeIds)
            {
                RemoveMetadataTypeInPortal(metadataTypeId);
            }
        }

        /// <summary>
        /// Clears all three maps for the type but leaves its lock object in place.
        /// </summary>
        public void RemoveMetadataTypeInPortal(long metadataTypeId)
        {
            _portalAssociationDefinitionIdsByMetadataType.Remove(metadataTypeId, out _);

            _portalMenuByMetadataType.Remove(metadataTypeId, out _);

            _portalMetadataTypeIds.Remove(metadataTypeId);
        }

        /// <summary>
        /// Must run before the hierarchy is added, because the update it triggers may remove the
        /// cached menu for the type.
        /// </summary>
        private void AddMetadataTypeInPortal(MetadataType metadataType)
        {
            _portalMetadataTypeIds.Add(metadataType.Id!.Value);

            UpdateAssociationDefinitionUsedInPortalForMetadataType(metadataType);
        }

        /// <summary>
        /// Runs for every type with ShowInPortalMenu, even one with no menu built yet, so it can
        /// create an entry in the definition map on its own.
        /// </summary>
        public void ApplyAssociationDefinitionChanges(List<AssociationDefinition> associationDefinitions)
        {
            associationDefinitions = associationDefinitions.Where(ad => ad.IsSelfAssociation).ToList();

            foreach (var associationDefinition in associationDefinitions)
            {
                var metadataType = associationDefinition.ElementDefinitions.First().MetadataType!; //De fait pour les auto-references il n'y a qu'un type de metadonnee dont on peut recuperer le type

                if (metadataType.ShowInPortalMenu)
                {
                    UpdateAssociationDefinitionUsedInPortalForMetadataType(metadataType);
                }
            }
        }

        public void ApplyAssociationInstancesChanges(List<long> associationDefinitionIds)
        {
            var associationDefinitions = _associationDefinitionService.GetByIds(associationDefinitionIds);

            foreach (var associationDefinition in associationDefinitions)
            {
                if (!associationDefinition.IsSelfAssociation)
                    continue;

                var metadataTypeId = associationDefinition.ElementDefinitions.First().MetadataTypeId!.Value;

                // Types with no entry are skipped, including a type whose chosen id was reset to
                // null after being set, since that removes the entry.
                if (_portalAssociationDefinitionIdsByMetadataType.TryGetValue(metadataTypeId, out var associationDefinitionId))
                {
                    // Example: stored 7 and incoming definition 7 drops the menu; stored 7 and
                    // incoming 9 leaves it; stored null drops it for any self-association.
                    if (!associationDefinitionId.HasValue || associationDefinitionId == associationDefinition.Id)
                    {
                        ApplyChangeForType(metadataTypeId);
                    }
                }
            }
        }

        public void ApplyChangeForTypes(List<long> metadataTypeIds)
        {
            foreach (var metadataTypeId in metadataTypeIds)
            {
                ApplyChangeForType(metadataTypeId);
            }
        }

        /// <summary>
        /// Only removes the cached hierarchy; the type stays registered, so the next read rebuilds
        /// it.
        /// </summary>
        public void ApplyChangeForType(long metadataTypeId)
        {
            if (_portalMetadataTypeIds.Contains(metadataTypeId))
            {
                _portalMenuByMetadataType.Remove(metadataTypeId, out _);
            }
        }

        public void UpdateAssociationDefinitionUsedInPortalForMetadataType(MetadataType metadataType)
        {
            var associationDefinitions = _associationDefinitionSearchService.GetPortalMenuAutoAssociationsForMetadataType(metadataType).ToList();

            long? associationDefinitionId = null;

            // With several candidates the type's link type id decides; unlike
            // GetAutoAssociationUsedForPortalMenu, there is no SourceTarget fallback here when
            // that id is null, so the result stays null.
            if (associationDefinitions.Count == 1)
            {
                associationDefinitionId = associationDefinitions.First().Id!.Value;
            }
            else
            {
                var associationDefinition = associationDefinitions.FirstOrDefault(ad => ad.AssociationLinkTypeId == metadataType.PortalMenuAssociationLinkTypeId);

                if (associationDefinition != null)
                {
                    associationDefinitionId = associationDefinition.Id!.Value;
                }
            }

            // On the first call for a type the computed id is stored, and the comparison below
            // uses the previously stored id, or null when there was none.
            if (!_portalAssociationDefinitionIdsByMetadataType.TryGetValue(metadataType.Id!.Value, out var storedAssociationDefinitionId))
            {
                _portalAssociationDefinitionIdsByMetadataType[metadataType.Id.Value] = associationDefinitionId;
            }

            // Example: stored 7, computed 9 drops the menu and stores 9. Stored 7, computed null
            // drops the menu and removes the entry. On a first call computing 5, the stored value
            // is null, so the menu is dropped and 5 is written again.
            if (associationDefinitionId != storedAssociationDefinitionId)
            {
                _portalMenuByMetadataType.Remove(metadataType.Id.Value, out _);

                if (associationDefinitionId != null)
                {
                    _portalAssociationDefinitionIdsByMetadataType[metadataType.Id.Value] = associationDefinitionId.Value;
                }
                else
                {
                    _portalAssociationDefinitionIdsByMetadataType.Remove(metadataType.Id.Value, out _);
                }
            }
        }

        private MetadataInstanceHierarchy<SimplifyAssociationInstance>? GetPortalHierarchyForMetadataType(MetadataType metadataType)
        {
            _portalMenuByMetadataType.TryGetValue(metadataType.Id!.Value, out var hierarchy);

            return hierarchy;
        }

        /// <summary>
        /// Registration happens before TryAdd so the removal triggered by registration cannot
        /// discard the hierarchy being stored.
        /// </summary>
        private void SetMetadataInstanceHierarchy(MetadataType metadataType, MetadataInstanceHierarchy<SimplifyAssociationInstance> hierarchy)
        {
            if (_portalMetadataTypeIds.Contains(metadataType.Id!.Value) == false)
            {
                AddMetadataTypeInPortal(metadataType);
            }

            // TryAdd keeps any hierarchy already present instead of overwriting it.
            _portalMenuByMetadataType.TryAdd(metadataType.Id!.Value, hierarchy);
        }

        /// <summary>
        /// Returns true only if every registered type in the list had a cached menu to remove;
        /// unregistered ids are skipped, and an empty list gives true.
        /// </summary>
        public bool ResetPortalMenuForMetadataTypes(List<long> metadataTypeIds)
        {
            var isRemoved = true;

            foreach (var metadataTypeId in metadataTypeIds)
            {
                if (_portalMetadataTypeIds.Contains(metadataTypeId))
                {
                    isRemoved &= _portalMenuByMetadataType.Remove(metadataTypeId, out _);
                }
            }

            return isRemoved;
        }

        public List<MetadataInstanceHierarchyNode<SimplifyAssociationInstance>> GetMetadataInstanceHierarchyForMetadataType(MetadataType metadataType)
        {
            var metadataTypeId = metadataType.Id!.Value;

            var hierarchy = GetPortalHierarchyForMetadataType(metadataType);

            if (hierarchy != null)
            {
                // Nodes are cloned so callers cannot change the cached hierarchy.
                return hierarchy.Nodes.Select(n => n.Clone()).ToList();
            }

            // GetOrAdd returns the same object for a given id, so concurrent first reads of one
            // type are serialized here.
            lock (_locksByMetadataType.GetOrAdd(metadataTypeId, _ => new object()))
            {
                // Checked again inside the lock, because another thread may have built and stored
                // the hierarchy while this one waited.
                hierarchy = GetPortalHierarchyForMetadataType(metadataType);

                if (hierarchy == null)
                {
                    var associationDefinition = GetAutoAssociationUsedForPortalMenu(metadataType);

                    // The definition passed may be null when no self-association qualifies.
                    hierarchy = _metadataInstanceHierarchyService.GetPortalHierarchyMetadataInstanceForMetadataType(metadataType, associationDefinition);

                    SetMetadataInstanceHierarchy(metadataType, hierarchy);
                }
            }

            // A hierarchy built here is also cloned, so the returned nodes never share instances
            // with the cache.
            return hierarchy.Nodes.Select(n => n.Clone()).ToList();
        }

        public AssociationDefinition? GetAutoAssociationUsedForPortalMenu(MetadataType metadataType)
        {
            var associationDefinitions = _associationDefinitionSearchService.GetPortalMenuAutoAssociationsForMetadataType(metadataType).ToList();

            if (!associationDefinitions.Any())
            {
                return null;
            }

            if (associationDefinitions.Count == 1)
            {
                return associationDefinitions.First();
            }

            // When the type names no link type, the definition whose link type internal name is
            // SourceTarget is the default; if there is none, a warning is logged and null
            // returned.
            if (!metadataType.PortalMenuAssociationLinkTypeId.HasValue)
            {
                var defaultDefinition = associationDefinitions.FirstOrDefault(ad => ad.AssociationLinkType!.InternalName == "SourceTarget");

                if (defaultDefinition != null)
                    return defaultDefinition;

                Logger.Warn("Unexpected result : Impossible to retrieve Source-Target association definition for metadata type : " + metadataType.PrintableIdentifier);

                return null;
            }

            // Returns null when none of several candidates has the type's link type id.
            return associationDefinitions.FirstOrDefault(ad => ad.AssociationLinkTypeId == metadataType.PortalMenuAssociationLinkTypeId);
        }
    }
}
