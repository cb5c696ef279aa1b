/*
 * Turns the result rows of one schedule execution into a ConnectivityStatisticsResult of counts.
 * GetConnectivityStatistics loads all rows for the execution once and splits them into five lists
 * by status internal name. It then counts each list with predicate factories: rows with only a
 * metadata id, rows with only an association id, and rows with neither id that are not processing
 * messages. A row whose status matches none of the five names, or that carries both ids, adds to
 * no count.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;

namespace CalreVik.BLL.Services.Connectivity.Statistics;

public class ConnectivityStatisticsService : IConnectivityStatisticsService
{
    /// <summary>
    /// Schedule execution result service
    /// </summary>
    private readonly IScheduleExecutionResultService _scheduleExecutionResultService;

    /// <summary>
    /// Schedule execution service
    /// </summary>
    private readonly IScheduleExecutionService _scheduleExecutionService;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="scheduleExecutionResultService"></param>
    public ConnectivityStatisticsService(IScheduleExecutionResultService scheduleExecutionResultService, IScheduleExecutionService scheduleExecutionService)
    {
        _scheduleExecutionResultService = scheduleExecutionResultService;
        _scheduleExecutionService = scheduleExecutionService;
    }

    /// <summary>
    /// Return statics from one schdule execution
    /// </summary>
    /// <param name="scheduleExecutionId"></param>
    /// <returns></returns>
    /// <exception cref="T:System.ArgumentNullException"></exception>
    public ConnectivityStatisticsResult GetConnectivityStatistics(long? scheduleExecutionId)
    {
        // The check runs before any query, so a null id never reaches the result service.
        if (scheduleExecutionId == null)
        {
            throw new System.ArgumentNullException(nameof(scheduleExecutionId));
        }
        // Every count starts at zero, so an execution with no result rows returns all zeros.
        ConnectivityStatisticsResult result = new();

        // Getting results
        var scheduleExecutionResultsDb = _scheduleExecutionResultService
            .GetByScheduleExecutionId(scheduleExecutionId.Value).ToList();

        // Added
        var addedResults = scheduleExecutionResultsDb
            .Where(e => e.ScheduleExecutionResultStatus.InternalName == "Added")
            .ToList();

        // Updated
        var updatedResults = scheduleExecutionResultsDb
            .Where(e => e.ScheduleExecutionResultStatus.InternalName == "Updated")
            .ToList();

        // Deleted
        var deletedResults = scheduleExecutionResultsDb
            .Where(e => e.ScheduleExecutionResultStatus.InternalName == "Deleted")
            .ToList();

        // In Baseline - Warning
        var inWarningResults = scheduleExecutionResultsDb
            .Where(e => e.ScheduleExecutionResultStatus.InternalName == "InWarning")
            .ToList();

        // In Error
        var inErrorResults = scheduleExecutionResultsDb
            .Where(e => e.ScheduleExecutionResultStatus.InternalName == "InError")
            .ToList();
               
        // Metadata
        result.AddedMetadataCount = addedResults.Where(IsMetadata()).Count();
        // Each status list is filtered again per category, and a row with both ids set lands in
        // neither the metadata nor the association counts.
        result.UpdatedMetadataCount = updatedResults.Where(IsMetadata()).Count();
        result.DeletedMetadataCount = deletedResults.Where(IsMetadata()).Count();
        result.InWarningMetadataCount = inWarningResults.Where(IsMetadata()).Count();
        result.InErrorMetadataCount = inErrorResults.Where(IsMetadata()).Count();

        // Associations
        result.AddedAssociationsCount = addedResults.Where(IsAssociation()).Count();
        // Example: an Added row with AssociationId 5 and no MetadataId counts here and not in
        // AddedMetadataCount.
        result.UpdatedAssociationsCount = updatedResults.Where(IsAssociation()).Count();
        result.DeletedAssociationsCount = deletedResults.Where(IsAssociation()).Count();
        result.InWarningAssociationsCount = inWarningResults.Where(IsAssociation()).Count();
        result.InErrorAssociationsCount = inErrorResults.Where(IsAssociation()).Count();

        // General errors and warning
        result.GeneralErrorCount = inErrorResults.Where(IsGeneralWarningOrError()).Count();
        // General counts reuse only the InError and InWarning lists, so an Added row with no ids
        // is not counted anywhere.
        result.GeneralWarningCount = inWarningResults.Where(IsGeneralWarningOrError()).Count();

        return result;
    }

    /// <summary>
    /// Check if the result is relative to metadata
    /// </summary>
    /// <returns></returns>
    private Func<ScheduleExecutionResult, bool> IsMetadata()
    {
        // Matches rows that reference a metadata item but no association.
        return s => !s.AssociationId.HasValue && s.MetadataId.HasValue;
    }

    /// <summary>
    /// Check if the result is relative to associations
    /// </summary>
    /// <returns></returns>
    private Func<ScheduleExecutionResult, bool> IsAssociation()
    {
        // Matches rows that reference an association but no metadata item.
        return s => s.AssociationId.HasValue && !s.MetadataId.HasValue;
    }

    /// <summary>
    /// Reads ScheduleExecutionResultMessage.InternalName directly, so the message must be loaded on
    /// any row passed in.
    /// </summary>
    private bool IsProcessingMessage(ScheduleExecutionResult scheduleExecutionResult)
    {
        // Matches the three processing message names exactly as written, case-sensitively.
        if (scheduleExecutionResult.ScheduleExecutionResultMessage.InternalName == "ProcessingConnectivityError" ||
            scheduleExecutionResult.ScheduleExecutionResultMessage.InternalName == "ProcessingConnectivtyWarn" ||
            scheduleExecutionResult.ScheduleExecutionResultMessage.InternalName == "ProcessingConnectivityInfos")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Check if the result is an error or a warning, not an info or metadata
    /// </summary>
    /// <returns></returns>
    private Func<ScheduleExecutionResult, bool> IsGeneralWarningOrError()
    {
        // Because && short-circuits, IsProcessingMessage runs only for rows with neither id, so
        // the message is read only for those rows.
        return s => !s.AssociationId.HasValue && !s.MetadataId.HasValue && !IsProcessingMessage(s);
    }
}
