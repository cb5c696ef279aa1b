/*
 * Writes the outcome of a mapping engine run to the database and runs SQL analysis on cartography
 * elements. Save works out which metadata and associations to delete. It creates one Deletion
 * record only when something is to be deleted. It then saves metadata, then associations, then the
 * execution results and history, all read from the shared MappingEngineResult.
 * SaveScheduleExecutionResults turns that result into five status entries, sets the counters on
 * the shared ScheduleExecution, picks its final status and saves it.
 * LaunchCartographyElementsAnalyzeForBddEngine sets MappingEngineResult first, then sends each
 * element to an analysis method chosen by the element's runtime type.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.RecycleBin;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Extensions;
using NLog;
using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

public abstract partial class MappingEngineBaseService
{
    /// <summary>
    /// Trouve les metadonnées en base correspondant à la metadonnée courante.
    /// </summary>
    private IList<MetadataInstance> FindSourceMetadataListInDatabase(IIdentifiable? metadataInstance)
    {
        // Gives back null, not an empty list, when the input or its Id is null, so callers must
        // check for null.
        if (metadataInstance?.Id == null)
            return null!;

        // Looks up the associations that tie this metadata to the target link termination.
        var associationInstances = AssociationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminations(
            new List<long> { metadataInstance.Id.Value },
            new List<long> { TargetLinkTermination.Id!.Value }
        );

        // For each association, takes the first instance element that is not on the target
        // termination, which is the other end. GetValueOrThrow throws if that element has no
        // MetadataId.
        var associationInstanceMetadata = associationInstances.Select(ai =>
            ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId != TargetLinkTermination.Id)
                .MetadataId.GetValueOrThrow()
        ).ToList();

        return GetMetadataInstances(associationInstanceMetadata);
    }

    protected void Save(long? triggerUserId, long scheduleExecutionId)
    {
        // Loads the entities behind the MetadataInstancesToDelete ids, so they can be deleted and
        // also reported in the results.
        var metadataInstanceToDelete = MetadataInstanceService.GetByIdsFromDataBase(MetadataInstancesToDelete.ToList(), true);

        // A scheduled association is deleted unless the engine updated it, left it unchanged or
        // marked it undeletable. The key is the instance itself, so instances are matched by
        // equality. Example: 5 scheduled, with 2 updated, 1 unchanged and 1 undeletable, leaves 1
        // to delete.
        var associationInstancesToDelete = ScheduleAssociationInstances
            .ExceptBy(MappingEngineResult.UpdateSuccessAssociationInstance, a => a)
            .ExceptBy(MappingEngineResult.NotChangeAssociation, a => a)
            .ExceptBy(MappingEngineResult.UndeletableAssociationInstance, a => a)
            .ToList();

        // Stays null when there is nothing to delete, and is passed down as null in that case.
        Deletion deletion = null!;
        if (metadataInstanceToDelete.Count > 0 || associationInstancesToDelete.Count > 0)
        {
            // One deletion record, tagged "Schedule" and the execution id, covers both the
            // metadata and the association deletions of this run.
            deletion = _deletionManagementService.GenerateDeletion("Schedule", scheduleExecutionId);
        }

        Logger.Debug("Saving metadata instances in database");
        SaveMetadataList(metadataInstanceToDelete, deletion);
        Logger.Debug("Saving association instances in database");
        SaveAssociationsList(associationInstancesToDelete, triggerUserId, deletion);
        Logger.Debug("Saving schedule execution results in database");
        // Uses the same delete lists that were just applied, so the reported delete counts match
        // what was deleted.
        SaveScheduleExecutionResults(MappingEngineResult, metadataInstanceToDelete, associationInstancesToDelete);
    }

    private void SaveMetadataList(List<MetadataInstance> metadataInstanceToDelete, Deletion deletion)
    {
        // Three separate saves, and only the plain update list passes isUpdateAction.
        // GetValueOrThrow throws if the execution has no user id.
        MetadataInstanceManagementService.SaveList(MappingEngineResult.AddSuccessMetadataInstance, ScheduleExecution.UserId!.GetValueOrThrow());
        MetadataInstanceManagementService.SaveList(MappingEngineResult.UpdateSuccessMetadataInstance, ScheduleExecution.UserId.GetValueOrThrow(), 
            isUpdateAction: true);
        MetadataInstanceManagementService.SaveList(MappingEngineResult.UpdateSuccessMetadataInstanceUid, ScheduleExecution.UserId.GetValueOrThrow());

        // Only reached with a non-empty list, and then Save has already created the deletion
        // record.
        if (metadataInstanceToDelete.Any())
        {
            MetadataInstanceManagementService.LogicalDelete(metadataInstanceToDelete, ScheduleExecution.UserId, "Schedule", deletion);
        }
    }

    private void SaveAssociationsList(List<AssociationInstance> associationInstancesToDelete, long? triggerUserId, Deletion deletion)
    {
        //Ajout des association key composites pour les associations nouvellement crées
        foreach (AssociationInstance? association in MappingEngineResult.AddSuccessAssociationInstance)
        {
            // A null entry is logged and skipped here, but it stays in the list passed to SaveList
            // below.
            if (association is null)
            {
                Logger.Error("association was null in AddSuccessAssociation list");
            }
            else
            {
                // Keeps a composite key that is already set and otherwise computes one from the
                // field values and instance elements. This has to happen before the SaveList call
                // below.
                association.CompositeKey = association.CompositeKey ?? ComputeCompositeKey(association.FieldValues, association.InstanceElements);
            }
        }

        AssociationInstanceManagementService.SaveList(MappingEngineResult.AddSuccessAssociationInstance, triggerUserId);
        AssociationInstanceManagementService.SaveList(MappingEngineResult.UpdateSuccessAssociationInstance, triggerUserId);
        // Always called, even with an empty list and a null deletion. The user comes from
        // ScheduleExecution, not triggerUserId.
        AssociationInstanceManagementService.LogicalDelete(associationInstancesToDelete, ScheduleExecution.UserId, deletion);
    }

    protected void SaveScheduleExecutionResults(
        MappingEngineResult mappingEngineResult,
        IEnumerable<MetadataInstance> metadataListToDelete,
        List<AssociationInstance> associationListToDelete
    )
    {
        // The Ok entry wraps each added metadata and association in its own result item.
        var success = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.Ok,
            ScheduledMetadataList = mappingEngineResult.AddSuccessMetadataInstance.Select(x => new ScheduleExecutionResultBase()
            {
                Metadata = x
            }).ToList(),
            AssociationIdList = mappingEngineResult.AddSuccessAssociationInstance.Select(x => new ScheduleExecutionResultBase()
            {
                Association = x
            }).ToList()
        };

        var updated = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.Updated,
            ScheduledMetadataList = mappingEngineResult.UpdateSuccessMetadataInstance.Select(x => new ScheduleExecutionResultBase()
            {
                Metadata = x
            }).ToList(),
            AssociationIdList = mappingEngineResult.UpdateSuccessAssociationInstance.Select(x => new ScheduleExecutionResultBase()
            {
                Association = x
            }).ToList()
        };

        // Built from the lists Save deleted, not from MappingEngineResult.
        var deleted = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.Deleted,
            ScheduledMetadataList = metadataListToDelete.Select(x => new ScheduleExecutionResultBase()
            {
                Metadata = x
            }).ToList(),
            AssociationIdList = associationListToDelete.Select(x => new ScheduleExecutionResultBase
            {
                Association = x
            }).ToList()
        };

        // Warning and info entries reuse result items the engine already built. The info entry
        // never carries associations.
        var warning = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.InWarning,
            ScheduledMetadataList = mappingEngineResult.WarningScheduledMetadata.ToList(),
            AssociationIdList = mappingEngineResult.WarningScheduledAssociation.ToList()
        };

        var information = new ScheduleExecutionResultEntry()
        {
            Status = ScheduleExecutionResultStatusEnum.Info,
            ScheduledMetadataList = mappingEngineResult.InformationScheduledMetadata.ToList(),
            AssociationIdList = new List<ScheduleExecutionResultBase>()
        };

        List<ScheduleExecutionResultEntry> allResult = new List<ScheduleExecutionResultEntry>()
        {
            success,
            updated,
            deleted,
            warning,
            information
        };

        // All five entries are saved under this execution's id, even the empty ones.
        ScheduleExecutionResultsManagementService.SaveList(ScheduleExecution.Id, allResult);

        ScheduleExecution.MetadataInAdd = mappingEngineResult.AddSuccessMetadataInstance.Count();
        ScheduleExecution.MetadataInUpdate = mappingEngineResult.UpdateSuccessMetadataInstance.Count();
        ScheduleExecution.MetadataInError = mappingEngineResult.ErrorMetadataInstance.Count();
        ScheduleExecution.MetadataInWarning = mappingEngineResult.WarningScheduledMetadata.Count();
        ScheduleExecution.MetadataInDelete = metadataListToDelete.Count();

        ScheduleExecution.AssociationInAdd = mappingEngineResult.AddSuccessAssociationInstance.Count();
        ScheduleExecution.AssociationInUpdate = mappingEngineResult.UpdateSuccessAssociationInstance.Count();
        ScheduleExecution.AssociationInError = mappingEngineResult.ErrorAssociation.Count();
        ScheduleExecution.AssociationInWarning = mappingEngineResult.WarningScheduledAssociation.Count();
        ScheduleExecution.AssociationInDelete = associationListToDelete.Count();

        // The total is added plus updated plus unchanged; errors, warnings and deletions are left
        // out. Example: 3 added, 2 updated and 5 unchanged give 10.
        ScheduleExecution.MetadataInTotal = ScheduleExecution.MetadataInAdd + ScheduleExecution.MetadataInUpdate + mappingEngineResult.NotChangeMetadata.Count();
        ScheduleExecution.AssociationInTotal = ScheduleExecution.AssociationInAdd + ScheduleExecution.AssociationInUpdate + mappingEngineResult.NotChangeAssociation.Count();

        ScheduleExecution.GeneralError = CalculateGeneralError(mappingEngineResult);
        ScheduleExecution.GeneralWarning = CalculateGeneralWarning(mappingEngineResult);

        var scheduleExectutionStatutInternalName = string.Empty;

        // Any error count above zero gives InError, whatever the warnings are. Example: 1
        // association error and 4 metadata warnings give InError. Warnings count only when there
        // are no errors.
        if (!(ScheduleExecution.AssociationInError == 0 && ScheduleExecution.MetadataInError == 0))
        {
            scheduleExectutionStatutInternalName = "InError";
        }
        else if (!(ScheduleExecution.AssociationInWarning == 0 && ScheduleExecution.MetadataInWarning == 0))
        {
            scheduleExectutionStatutInternalName = "InWarning";
        }
        else
        {
            scheduleExectutionStatutInternalName = "Ok";
        }
        
        // The status row is looked up by internal name. GetValueOrThrow throws with the name in
        // its message if the row has no Id.
        var scheduleExecutionStatus = ScheduleExecutionStatusService.GetByName(scheduleExectutionStatutInternalName);

        ScheduleExecution.ScheduleExecutionStatusId =
            scheduleExecutionStatus.Id.GetValueOrThrow("scheduler execution status not found for internalName " + scheduleExectutionStatutInternalName);
        // The end time is set in UTC before the history save, so it is stored with the rest.
        ScheduleExecution.EndTime = DateTime.UtcNow;

        // Saves the counters, status and end time set above onto the execution.
        ScheduleExecutionHistoriesManagementService.Save(ScheduleExecution);
    }

    public void LaunchCartographyElementsAnalyzeForBddEngine(
        Dictionary<ICartographyElement, MetadataInstance> cartographyElementForAnalyze,
        DatabaseElement databasElementUsedForAnalyzeSql,
        MappingEngineResult mappingEngineResult
    )
    {
        // Sets the shared result first, because the analysis methods below record into it.
        MappingEngineResult = mappingEngineResult;

        foreach (var kvpCartographElement in cartographyElementForAnalyze)
        {
            // Element types not matched below are skipped without notice.
            if (kvpCartographElement.Key is ViewElement viewElement)
            {
                // Views and semantic layer objects are analyzed against the given database
                // element, together with their mapped metadata.
                SqlALaCarteAnalyze(viewElement, databasElementUsedForAnalyzeSql, kvpCartographElement.Value);
            }
            else if (kvpCartographElement.Key is ColumnElement columnElement)
            {
                // Columns use the database reached through their table or view schema and pass no
                // metadata; the given database element is not used.
                SqlALaCarteAnalyze(columnElement, columnElement.TableOrView.Schema!.Database!, null);
            }
            else if (kvpCartographElement.Key is StoredProcedureElement storedProcedureElement)
            {
                // Stored procedures get the mapped metadata and no database element.
                StoredProcedureMappingAction(null, kvpCartographElement.Value, storedProcedureElement);
            }
            else if (kvpCartographElement.Key is SemanticLayerObjectElement semanticLayerObjectElement)
            {
                SqlALaCarteAnalyze(semanticLayerObjectElement, databasElementUsedForAnalyzeSql, kvpCartographElement.Value);
            }
        }
    }
}
