/*
 * Keeps an uncrossed temporary table in step after metadata field values or associations change,
 * by finding the metadata instances whose reference fields may now show stale values and asking
 * the update service to refresh them. Both public entry points start a background task and return
 * at once, so callers see neither result nor completion. Field-value changes walk each changed
 * instance's hierarchy downwards and keep descendants whose type owns an affected reference field.
 * Association saves start from the child end of parent-child links, walk top-down with
 * cascade-deletion criteria and keep instances whose type has any reference field; deletions reset
 * before refreshing.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Meta.UncrossedTable
{
    public class UncrossedTableManagementService : IUncrossedTableManagementService
    {
        private readonly IFieldService                               _fieldService;
        private readonly IUncrossedTableUpdateService                _uncrossedTableUpdateService;
        private readonly IMetadataTypeHierarchyService               _metadataTypeHierarchyService;
        private readonly IMetadataInstanceHierarchyService           _metadataInstanceHierarchyService;
        private readonly IAssociationLinkTerminationService          _associationLinkTerminationService;
        private readonly IDataTypeService                            _dataTypeService;
        private readonly IMetadataInstanceCascadeDeletionService     _metadataInstanceCascadeDeletionService;

        /// <summary>
        /// Stores the injected services without checks; all work happens later inside the tasks
        /// started by the public methods.
        /// </summary>
        public UncrossedTableManagementService(IFieldService fieldService,
                                               IUncrossedTableUpdateService uncrossedTableUpdateService,
                                               IMetadataTypeHierarchyService metadataTypeHierarchyService,
                                               IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
                                               IAssociationLinkTerminationService associationLinkTerminationService,
                                               IDataTypeService dataTypeService,
                                               IMetadataInstanceCascadeDeletionService metadataInstanceCascadeDeletionService)
        {
            _fieldService                           = fieldService;
            _uncrossedTableUpdateService            = uncrossedTableUpdateService;
            _metadataTypeHierarchyService           = metadataTypeHierarchyService;
            _metadataInstanceHierarchyService       = metadataInstanceHierarchyService;
            _associationLinkTerminationService      = associationLinkTerminationService;
            _dataTypeService                        = dataTypeService;
            _metadataInstanceCascadeDeletionService = metadataInstanceCascadeDeletionService;
        }

        /// <summary>
        /// Null or empty updatedFieldValues means every field of each instance's type counts as
        /// changed.
        /// </summary>
        public void RecomputeOfMetadataReferencing(List<MetadataInstance> metadataInstances, List<FieldValue> updatedFieldValues)
        {
            // The task is created and started here but not returned, so the caller cannot await
            // it; it runs on the current task scheduler after the method has returned.
            var task = new Task(() =>
                                {
                                    List<long> metadataIds = new List<long>();

                                    foreach (var metadataGroup in 
                                             metadataInstances.GroupBy(m => m.MetadataType))
                                    {
                                        // With updated values, only field ids of values belonging
                                        // to this group's instances are kept; values (metadata 10,
                                        // field 5) and (metadata 99, field 7) give [5] for a group
                                        // holding only instance 10.
                                        var referenceFieldIds = 
                                                updatedFieldValues == null 
                                             || !updatedFieldValues.Any() 
                                                    ? _fieldService.GetAllForMetadataType(metadataGroup.Key).Select(f => f.Id).ToList() 
                                                    : updatedFieldValues.Where(fv => metadataGroup.Any(m => m.Id == fv.MetadataId))
                                                                        .Select(fv => fv.FieldId)
                                                                        .ToList();

                                        // Narrows the candidate field ids to reference fields;
                                        // when none remain the group contributes no ids.
                                        var referenceFields = _fieldService.GetReferenceFieldsFor(referenceFieldIds);
                                        
                                        if (referenceFields.Any())
                                        {
                                            // Metadata types that own the matched reference
                                            // fields; only descendants of these types are
                                            // refreshed. The Distinct is deferred and re-run by
                                            // each Contains below.
                                            var referenceMetadataTypeId = referenceFields.Select(rf => rf.MetadataTypeId).Distinct();
                                            // The type's descending association definitions become
                                            // the exclusive set the hierarchy walk may follow.
                                            var exclusiveAssociationDefinitions = _metadataTypeHierarchyService.GetAllDescendingAssociationDefinitions(metadataGroup.Key);

                                            // Rights are ignored so the walk reaches every
                                            // descendant regardless of the current user's
                                            // permissions, moving from parent to child.
                                            MetadataInstanceHierarchyCriteria metadataInstanceHierarchyCriteria =
                                                new MetadataInstanceHierarchyCriteria
                                                {
                                                    ExclusiveAssociationDefinitions = exclusiveAssociationDefinitions,
                                                    ConsiderationOfRights           = false,
                                                    SearchDirection                 = AssociationHierarchySearchDirection.TopToBottom
                                                };
                                            metadataInstanceHierarchyCriteria.ActivateParentToChild();

                                            foreach (var metadataInstance in metadataGroup.ToList())
                                            {
                                                // Descendants are deduplicated within one instance's
                                                // hierarchy only; the same id can still come from
                                                // another instance or group, so metadataIds may hold
                                                // duplicates.
                                                var ids = _metadataInstanceHierarchyService
                                                            .GetHierarchyForMetadataInstance(metadataInstanceHierarchyCriteria, metadataInstance)
                                                            .Descendants()
                                                            .Select(n => n.MetadataInstance)
                                                            .DistinctBy(n => n.Id)
                                                            .Where(m => referenceMetadataTypeId.Contains(m.MetadataTypeId))
                                                            .Select(n => n.Id.Value)
                                                            .ToList();

                                                metadataIds.AddRange(ids);
                                            }
                                        }        
                                    }

                                    // Runs once after all groups, sending every collected id in a
                                    // single refresh request.
                                    RefreshUpdatedMetadata(metadataIds);
                                });
            
            task.Start();
        }

        private void RefreshUpdatedMetadata(List<long> metadataIds)
        {
            // Skips the update service entirely when no instance qualified.
            if (!metadataIds.Any()) return;

            _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldValuesUpdate(new FieldValuesChangesParameters { MetadataIds = metadataIds });
        }

        /// <summary>
        /// Recomputes reference fields of instances reached through the child end of saved or
        /// deleted associations; nothing is sent when none qualifies.
        /// </summary>
        public void UpdateUncrossedTableAfterAssociationsSave(IList<AssociationInstance> associationInstances,
                                                              bool deleteOperation = false)
        {
            var task = new Task(() =>
                                     {
                                          List<MetadataInstance> metadataToRecompute = ExtractChildMetadataInstance(associationInstances);

                                          if (metadataToRecompute.Any())
                                          {
                                              // For deletions, reference fields are first reset
                                              // and then refreshed with the same instance list;
                                              // saves only refresh.
                                              if (deleteOperation)
                                              {
                                                  ResetTemporaryTableAfterAssociationSave(metadataToRecompute);
                                              }
                                              RefreshTemporaryTableAfterAssociationSave(metadataToRecompute);
                                          }
                                     });
            task.Start();
        }

        private List<MetadataInstance> ExtractChildMetadataInstance(IList<AssociationInstance> associationInstances)
        {
            Dictionary<long, MetadataInstanceHierarchyCriteria> criteriaPerMetadataTypeId = new Dictionary<long, MetadataInstanceHierarchyCriteria>();

            List<MetadataInstance> metadataToRecompute = new List<MetadataInstance>();

            // The "Child" link termination identifies which end of a parent-child association
            // holds the child instance.
            var childLinkTermination = _associationLinkTerminationService.GetByName("Child");

            // Only "ParentChild" associations are used; from each, the first element at the child
            // termination supplies the instance, and associations without such an element or
            // instance are dropped.
            List<MetadataInstance> childMetadata = associationInstances.Where(ai => ai.AssociationDefinition.AssociationLinkType.InternalName == "ParentChild")
                                                                       .Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId == childLinkTermination.Id)?.Metadata)
                                                                       .Where(m => m != null)
                                                                       .ToList();

            var referenceFieldDataType = _dataTypeService.GetByName("ReferenceField");
            // Types owning at least one field of the "ReferenceField" data type; the query is
            // deferred and enumerated anew for each Contains check below.
            var metadataTypeIdsWithReferenceFields = _fieldService.GetAll()
                                                                  .Where(f => f.DataTypeId == referenceFieldDataType.Id)
                                                                  .Select(mt => mt.MetadataTypeId);


            foreach(var childMetadatum in childMetadata)
            {
                MetadataInstanceHierarchyCriteria criteria;

                if(criteriaPerMetadataTypeId.ContainsKey(childMetadatum.MetadataTypeId.Value))
                {
                    criteria = criteriaPerMetadataTypeId[childMetadatum.MetadataTypeId.Value];
                }
                else
                {
                    // Criteria come from the cascade-deletion service for the child's type, so the
                    // top-down walk uses the criteria defined for cascade deletion of that type.
                    criteria = _metadataInstanceCascadeDeletionService.GetHierarchyCriteriaForCascadeDeletion(childMetadatum.MetadataType);
                }

                metadataToRecompute.AddRange(_metadataInstanceHierarchyService.GetTopDownMetadataInstances(criteria, childMetadatum));
            }

            // Instances reached from several children are kept once, and only those whose type has
            // a reference field remain; two children sharing descendant 42 yield it once.
            metadataToRecompute = metadataToRecompute.DistinctBy(m => m.Id)
                                                     .Where(mi => metadataTypeIdsWithReferenceFields.Contains(mi.MetadataTypeId))
                                                     .ToList();

            return metadataToRecompute;
        }

        private void ResetTemporaryTableAfterAssociationSave(List<MetadataInstance> metadataToRecompute)
        {
            // Only instance ids are sent for the reset.
            _uncrossedTableUpdateService.ResetReferenceFieldsInTemporaryTable(new ResetReferenceFieldParameter { MetadataIds = metadataToRecompute.Select(m => m.Id.Value).ToList() });
        }

        private void RefreshTemporaryTableAfterAssociationSave(List<MetadataInstance> metadataToRecompute)
        {
            // The refresh receives the instance ids and their distinct type ids; both are read
            // with .Value, so every instance must have Id and MetadataTypeId set.
            _uncrossedTableUpdateService.RefreshReferenceFieldsInTemporaryTable(new ReferenceFieldRefreshParameter
                                                                                {
                                                                                    MetadataIds = metadataToRecompute.Select(m => m.Id.Value).ToList(),
                                                                                    MetadataTypeIds = metadataToRecompute.Select(m => m.MetadataTypeId.Value).Distinct().ToList()
                                                                                });
        }
    }
}
