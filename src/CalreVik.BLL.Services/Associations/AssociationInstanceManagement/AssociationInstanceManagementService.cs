/*
 * Manages association instances between metadata: creating them from an association definition,
 * saving them with a computed composite key and tracking data, deleting them logically under a
 * Deletion record, and restoring them. Operations that report to a caller return an
 * AssociationInstanceResult that starts in an error state and switches to success only when every
 * step has run. Exceptions are logged and swallowed, and FillLabels fills the result's labels as
 * early as possible so even a failure carries them. Every save passes through PrepareForSave
 * before reaching the association instance service, while logical deletes and restores mark the
 * instances and write them with one BulkSaveList. Portal menus are recalculated for the affected
 * definitions when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.RecycleBin;
using NLog;

namespace CalreVik.BLL.Services.Associations.AssociationInstanceManagement
{
    public class AssociationInstanceManagementService : IAssociationInstanceManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly ITranslationContext _translationContext;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationElementDefinitionService _associationElementDefinitionService;
        private readonly IFieldService _fieldService;
        private readonly IStateService _stateService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly ICompositeKeyComputationService _compositeKeyComputationService;
        private readonly IDeletionManagementService _deletionManagementService;
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;

        public AssociationInstanceManagementService(IAssociationInstanceService associationInstanceService,
            IAssociationInstanceSearchService associationInstanceSearchService, ITranslationContext translationContext,
            IAssociationDefinitionService associationDefinitionService, IAssociationElementDefinitionService associationElementDefinitionService,
            IFieldService fieldService, IStateService stateService, IMetadataInstanceService metadataInstanceService,
            ICompositeKeyComputationService compositeKeyComputationService, IDeletionManagementService deletionManagementService,
            IPortalMenuCalculationService portalMenuCalculationService)
        {
            _associationInstanceService = associationInstanceService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _translationContext = translationContext;
            _associationDefinitionService = associationDefinitionService;
            _associationElementDefinitionService = associationElementDefinitionService;
            _fieldService = fieldService;
            _stateService = stateService;
            _metadataInstanceService = metadataInstanceService;
            _compositeKeyComputationService = compositeKeyComputationService;
            _deletionManagementService = deletionManagementService;
            _portalMenuCalculationService = portalMenuCalculationService;
        }

        public AssociationInstanceResult DeleteAssociationInstance(long associationInstanceId, IUserInfos user, long? scheduleExecutionId = null)
        {
            // The result starts as DeleteError and is flipped only after LogicalDelete returns.
            // Any exception below therefore leaves it an error; the exception is logged and not
            // rethrown.
            var result = new AssociationInstanceResult { AssociationInstanceId = associationInstanceId, AssociationInstanceResultEnum = AssociationInstanceResultEnum.DeleteError };
            try
            {
                var associationInstance = _associationInstanceService.GetById(associationInstanceId);
                // Labels are filled before deleting, so a failure in the later steps still reports
                // which association it was.
                FillLabels(result, associationInstance);
                // A Deletion record is generated on each call, tagged Schedule when a schedule
                // execution id is given and Manual otherwise. The association is then marked as
                // deleted under it rather than removed.
                var deletion = _deletionManagementService.GenerateDeletion(scheduleExecutionId.HasValue ? "Schedule" : "Manual", scheduleExecutionId);
                LogicalDelete(new List<AssociationInstance> { associationInstance }, user?.Id, deletion);
                result.AssociationInstanceResultEnum = AssociationInstanceResultEnum.DeleteSuccess;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Unable to delete association instance {associationInstanceId}");
            }
            return result;
        }

        public IEnumerable<AssociationInstanceResult> DeleteAssociationInstanceList(List<long> associationInstances, IUserInfos user, long? scheduleExecutionId = null, bool checkPortalRefresh = false)
        {
            // Each id goes through its own call, so each gets its own Deletion record and one
            // failure does not stop the others.
            var results = associationInstances.Select(id => DeleteAssociationInstance(id, user, scheduleExecutionId)).ToList();
            if (checkPortalRefresh)
            {
                // Only successful deletions feed the portal recalculation, one entry per distinct
                // definition. If none succeeded, the portal is not recalculated and no
                // RefreshPortal flag is set.
                var definitionIds = results.Where(r => r.AssociationInstanceResultEnum == AssociationInstanceResultEnum.DeleteSuccess)
                    .Select(r => r.AssociationInstance.AssociationDefinitionId.Value).Distinct().ToList();
                if (definitionIds.Any())
                {
                    _portalMenuCalculationService.ApplyAssociationInstancesChanges(definitionIds);
                    // Once the portal has been recalculated, only the successful results are
                    // marked for refresh.
                    results.ForEach(r => r.RefreshPortal = r.AssociationInstanceResultEnum == AssociationInstanceResultEnum.DeleteSuccess);
                }
            }
            return results;
        }

        public AssociationInstance CreateNewAssociation(long? metadataIdToAssociate, long? initialMetadataId, AssociationDefinition associationDefinition, long? linkTerminationOfMetadataToAssociate)
        {
            var associationInstance = NewAssociationInstance(associationDefinition);
            // Without an id to associate, the metadata type is null, so SplitElements can only
            // match on the termination, on a null type, or fall back to the first element
            // definition.
            var (elementToAssociate, initialElement) = SplitElements(associationDefinition, linkTerminationOfMetadataToAssociate,
                metadataIdToAssociate.HasValue ? _metadataInstanceService.GetById(metadataIdToAssociate.Value).MetadataTypeId : null);
            // The end to associate is always added first and the initial end second, which
            // FillLabels relies on for its two names. This overload sets ids only: it sets no
            // metadata objects and no tracking properties.
            associationInstance.InstanceElements.Add(NewElement(elementToAssociate, metadataIdToAssociate, null));
            associationInstance.InstanceElements.Add(NewElement(initialElement, initialMetadataId, null));
            return associationInstance;
        }

        public IList<AssociationInstance> CreateNewAssociations(IEnumerable<long> metadataIdsToAssociate, long? initialMetadataId, AssociationDefinition associationDefinition, long? linkTerminationOfMetadataToAssociate)
        {
            // Builds one new instance per id, all sharing the same initial metadata and
            // definition; nothing is saved.
            return metadataIdsToAssociate.Select(id => CreateNewAssociation(id, initialMetadataId, associationDefinition, linkTerminationOfMetadataToAssociate)).ToList();
        }

        public AssociationInstance CreateNewAssociation(MetadataInstance metadataToAssociate, MetadataInstance initialMetadata, AssociationDefinition associationDefinition, long? linkTerminationOfMetadataToAssociate, long? userId)
        {
            var associationInstance = NewAssociationInstance(associationDefinition);
            // Both metadata objects must be non-null here, because their type and ids are read
            // directly.
            var (elementToAssociate, initialElement) = SplitElements(associationDefinition, linkTerminationOfMetadataToAssociate, metadataToAssociate.MetadataTypeId);
            associationInstance.InstanceElements.Add(NewElement(elementToAssociate, metadataToAssociate.Id, metadataToAssociate));
            associationInstance.InstanceElements.Add(NewElement(initialElement, initialMetadata.Id, initialMetadata));
            // Unlike the id-based overload, tracking properties are already set at creation for
            // userId.
            associationInstance.ManageTrackingProperties(userId);
            return associationInstance;
        }

        public AssociationInstance UpdateAssociation(AssociationInstance associationInstance, long? userId, long? scheduleExecutionId = null)
        {
            foreach (var fieldValue in associationInstance.FieldValues.GetList())
            {
                // The ??= operator fills only missing schedule execution ids, so values already
                // set on a field value are kept.
                fieldValue.ScheduleExecutionId ??= scheduleExecutionId;
            }
            // Save computes the composite key and tracking data before the instance service stores
            // the instance.
            Save(associationInstance, userId);
            return associationInstance;
        }

        /// <summary>
        /// Links two metadata with no field values. Refused when they are already linked by this
        /// definition, when the definition has mandatory fields, or when a child would get a second
        /// parent. With filterOnNavigationRoles the portal navigation is recalculated.
        /// </summary>
        public AssociationInstanceResult SaveWithoutFieldValues(AssociationDefinition associationDefinition, MetadataInstance initialMetadata, MetadataInstance metadataToAssociate,
            long linkTerminationOfMetadataToAttach, long userId, long? scheduleExecutionId = null, bool filterOnNavigationRoles = true)
        {
            var result = new AssociationInstanceResult { AssociationInstanceResultEnum = AssociationInstanceResultEnum.AddError };
            try
            {
                // The instance is built and labelled before the checks, so a refused link still
                // reports its labels.
                var associationInstance = CreateNewAssociation(metadataToAssociate, initialMetadata, associationDefinition, linkTerminationOfMetadataToAttach, userId);
                FillLabels(result, associationInstance);

                // The refusal checks run in this order, and the first one that applies decides the
                // result; none of them saves anything.
                if (_associationInstanceSearchService.AssociationInstanceExistsFor(associationDefinition, new[] { initialMetadata, metadataToAssociate }))
                {
                    result.AssociationInstanceResultEnum = AssociationInstanceResultEnum.AlreadyExist;
                    return result;
                }

                // Any mandatory field on the definition refuses the link, because this path saves
                // no field values.
                if (_fieldService.GetByFilter(new FieldCriteria { FieldAssociable = associationDefinition, IsMandatory = true }, false).Any())
                {
                    result.AssociationInstanceResultEnum = AssociationInstanceResultEnum.AddMandatoryFieldsError;
                    return result;
                }

                // TryToGetChild may return null, in which case the single-parent check is skipped.
                var child = associationInstance.TryToGetChild();
                if (child != null && _associationInstanceSearchService.MetadataInstanceHasAlreadyParent(associationDefinition, child) != null)
                {
                    result.AssociationInstanceResultEnum = AssociationInstanceResultEnum.AddErrorMultipleParent;
                    return result;
                }

                UpdateAssociation(associationInstance, userId, scheduleExecutionId);
                // FillLabels copied the id before saving; it is read again here so the result
                // carries the id the instance has after the save.
                result.AssociationInstanceId = associationInstance.Id;
                result.AssociationInstanceResultEnum = AssociationInstanceResultEnum.AddSuccess;

                if (filterOnNavigationRoles)
                {
                    // The recalculation runs only after the save has succeeded. If it throws, the
                    // result stays AddSuccess and RefreshPortal stays false, because the catch
                    // only logs.
                    _portalMenuCalculationService.ApplyAssociationInstancesChanges(new List<long> { associationDefinition.Id.Value });
                    result.RefreshPortal = true;
                }
            }
            catch (Exception e)
            {
                // Null-conditional access keeps the log message from throwing when a metadata
                // argument was null.
                Logger.Error(e, $"Unable to associate {metadataToAssociate?.PrintableIdentifier} to {initialMetadata?.PrintableIdentifier}");
            }
            return result;
        }

        public void SaveList(IList<AssociationInstance> associationInstances, long? userId)
        {
            // Every instance gets its key and tracking data before the single list save.
            foreach (var associationInstance in associationInstances)
            {
                PrepareForSave(associationInstance, userId);
            }
            _associationInstanceService.SaveList(associationInstances);
        }

        public void Save(AssociationInstance associationInstance, long? userId)
        {
            PrepareForSave(associationInstance, userId);
            _associationInstanceService.Save(associationInstance);
        }

        public void LogicalDelete(IList<AssociationInstance> associations, long? userId, Deletion deletion = null)
        {
            foreach (var association in associations)
            {
                // When deletion is null, the instances are marked with a null deletion id. All
                // marked instances are written with one BulkSaveList, and none is removed.
                association.MarkForDeletion(userId, deletion?.Id);
            }
            _associationInstanceService.BulkSaveList(associations);
        }

        public void LogicalDelete(Dictionary<long, List<AssociationInstance>> associationsByMetadataId, long? userId, Dictionary<long, Deletion> deletions)
        {
            // An association between two deleted metadata is marked with the first one's deletion.
            var toDelete = new Dictionary<long, AssociationInstance>();
            foreach (var (metadataId, associations) in associationsByMetadataId)
            {
                // TryAdd inside the filter admits only associations not seen yet, so an
                // association listed under two metadata is marked once, with the deletion of
                // whichever metadata comes first in enumeration order. Ids must be set, and
                // deletions must hold every metadata key, or the indexer throws
                // KeyNotFoundException.
                foreach (var association in associations.Where(a => toDelete.TryAdd(a.Id.Value, a)))
                {
                    association.MarkForDeletion(userId, deletions[metadataId].Id);
                }
            }
            _associationInstanceService.BulkSaveList(toDelete.Values.ToList());
        }

        /// <summary>
        /// For a reference-data definition, the id of the metadata on its reference-data end.
        /// </summary>
        public long? GetMetadataTaggedAsReferenceData(AssociationInstance associationInstance)
        {
            // A missing definition or one not flagged as reference data gives null. An instance
            // with no element on the reference-data termination also gives null.
            var associationDefinition = associationInstance.AssociationDefinition;
            if (associationDefinition == null || !associationDefinition.IsReferenceData)
            {
                return null;
            }
            return associationInstance.InstanceElements
                .FirstOrDefault(e => e.ElementDefinition.AssociationLinkTerminationId == associationDefinition.ReferenceDataLinkTerminationId)?.MetadataId;
        }

        public Field GetFieldToDisplayIntoImpactAnalysis(AssociationInstance associationInstance)
        {
            var associationDefinition = associationInstance.AssociationDefinition;
            // The property pattern also fails for a null definition, so only a definition with the
            // display flag on and a field id set triggers the field lookup.
            return associationDefinition is { DisplayFieldForImpactAnalysis: true, FieldIdForImpactAnalysis: not null }
                ? _fieldService.GetById(associationDefinition.FieldIdForImpactAnalysis.Value, true)
                : null;
        }

        public List<AssociationInstanceResult> RestoreAssociationsForMetadataInstances(Dictionary<long, long?> metadataDeletions, long userId)
        {
            var results = new List<AssociationInstanceResult>();
            var toSave = new List<AssociationInstance>();
            // Each metadata id comes paired with the deletion it was removed under. Its
            // associations under that deletion are restored one by one, each in its own try, so
            // one failure only marks that result RestoreError.
            foreach (var (metadataId, deletionId) in metadataDeletions)
            {
                foreach (var association in _associationInstanceSearchService.GetByMetadataIdAndDeletionId(metadataId, deletionId))
                {
                    var result = new AssociationInstanceResult { AssociationInstanceId = association.Id, AssociationInstanceResultEnum = AssociationInstanceResultEnum.RestoreError };
                    try
                    {
                        FillLabels(result, association);
                        // Without a deletion id, the field values are left as they are and only
                        // the instance is undeleted.
                        if (deletionId.HasValue)
                        {
                            association.FieldValues.RestoreFieldValues(deletionId.Value);
                        }
                        association.Undelete(userId);
                        // Only associations restored without error are queued, while every
                        // association, failed or not, gets a result.
                        toSave.Add(association);
                        result.AssociationInstanceResultEnum = AssociationInstanceResultEnum.RestoreSuccess;
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, $"Unable to restore association instance {association.Id}");
                    }
                    results.Add(result);
                }
            }
            // The single write of all queued associations happens after every metadata is
            // processed and outside any catch, so a failure here propagates to the caller.
            _associationInstanceService.BulkSaveList(toSave);
            return results;
        }

        private void PrepareForSave(AssociationInstance associationInstance, long? userId)
        {
            // The composite key is computed from the field values and elements. When the
            // computation fails, the instance keeps whatever CompositeKey it had, and tracking
            // properties are updated either way.
            var key = _compositeKeyComputationService.ComputeKey(associationInstance.FieldValues, associationInstance.InstanceElements);
            if (key.ComputationSuccess)
            {
                associationInstance.CompositeKey = key.HashedKey;
            }
            associationInstance.ManageTrackingProperties(userId);
        }

        /// <summary>
        /// Passes the services the entity needs to its constructor and sets only the definition id.
        /// </summary>
        private AssociationInstance NewAssociationInstance(AssociationDefinition associationDefinition)
            => new(_translationContext, _associationDefinitionService, _fieldService, _stateService) { AssociationDefinitionId = associationDefinition.Id };

        /// <summary>
        /// Metadata stays null when only the metadata id is known.
        /// </summary>
        private AssociationInstanceElement NewElement(AssociationElementDefinition elementDefinition, long? metadataId, MetadataInstance metadata)
            => new(_associationElementDefinitionService, _metadataInstanceService)
            {
                AssociationElementDefinitionId = elementDefinition.Id,
                MetadataId = metadataId,
                Metadata = metadata
            };

        /// <summary>
        /// The end of the metadata to associate is found by its link termination and its type (the two ends of a
        /// neutral link share their termination), else by its termination, else by its type; the initial metadata
        /// takes another end.
        /// </summary>
        private static (AssociationElementDefinition toAssociate, AssociationElementDefinition initial) SplitElements(AssociationDefinition associationDefinition, long? linkTermination, long? metadataTypeId)
        {
            var elements = associationDefinition.ElementDefinitions;
            // Example: a neutral link whose two ends share termination 3, with types 10 and 20.
            // For termination 3 and type 20, the first rule picks the type-20 end and the initial
            // metadata takes the type-10 end. With no termination given, the first two rules never
            // match.
            var toAssociate = elements.FirstOrDefault(e => linkTermination.HasValue && e.AssociationLinkTerminationId == linkTermination && e.MetadataTypeId == metadataTypeId)
                              ?? elements.FirstOrDefault(e => linkTermination.HasValue && e.AssociationLinkTerminationId == linkTermination)
                              ?? elements.FirstOrDefault(e => e.MetadataTypeId == metadataTypeId)
                              ?? elements.First();
            // The definition needs at least two element definitions; with only one, First finds no
            // other end and throws InvalidOperationException.
            return (toAssociate, elements.First(e => e != toAssociate));
        }

        private static void FillLabels(AssociationInstanceResult result, AssociationInstance associationInstance)
        {
            // A null instance throws here. Every caller calls this inside its try, so the
            // exception ends as an error result.
            result.AssociationInstance = associationInstance;
            result.AssociationInstanceId = associationInstance.Id;
            result.LinkTypeLabel = associationInstance.AssociationDefinition?.AssociationLinkType?.GetLabel();
            // For instances built by this service, the associated metadata is the first element
            // and the initial metadata the last. Missing metadata gives null names.
            result.FirstMetadataNames = associationInstance.InstanceElements.FirstOrDefault()?.Metadata?.GetMainLabel();
            result.LastMetadataName = associationInstance.InstanceElements.LastOrDefault()?.Metadata?.GetMainLabel();
        }
    }
}
