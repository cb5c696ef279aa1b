/*
 * Declares the operations on ScheduleExecutionResult records. Results can be read by id, by
 * execution, or by metadata or association id, and narrowed by a
 * ScheduleExecutionResultStatusEnum. They are written one at a time, as a list or through
 * BulkSaveList. Schedule-level queries return the linked metadata and associations, either as
 * instances or as ids.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Core.Services.Scheduler;
public interface IScheduleExecutionResultService
{
    ScheduleExecutionResult? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    IList<ScheduleExecutionResult> GetListFormDatabase(long id);
    /// <summary>
    /// The parameter is an execution id, as for GetByScheduleExecutionId below, which returns an
    /// IEnumerable rather than an IList.
    /// </summary>
    IList<ScheduleExecutionResult> GetByScheduleId(long scheduleExecutionId);
    void Save(ScheduleExecutionResult scheduleExecutionResult);
    void SaveList(IList<ScheduleExecutionResult> scheduleExecutionResults);
    void DeletePhysical(ScheduleExecutionResult scheduleExecutionResult);
    void DeletePhysical(long scheduleExecutionResultId);
    void DeleteListPhysical(IList<ScheduleExecutionResult> scheduleExecutionResults);
    /// <summary>
    /// This and the next three queries come in instance and id pairs, and each takes a schedule id
    /// rather than an execution id.
    /// </summary>
    IEnumerable<MetadataInstance> GetAllMetadataByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId);
    IEnumerable<long> GetAllMetadataIdByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId);
    IEnumerable<AssociationInstance> GetAllAssociationsByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId);
    IEnumerable<long> GetAllAssociationIdByScheduleAndScheduleExecutionResultStatusNotDeleted(long scheduleId);
    IList<ScheduleExecutionResult> GetAllUnboundResults(long scheduleExecutionId);
    /// <summary>
    /// The status enum narrows the results of one execution; the association variant below takes
    /// the same pair of arguments.
    /// </summary>
    IList<ScheduleExecutionResult> GetAllMetadataResults(long scheduleExecutionId, ScheduleExecutionResultStatusEnum resultStatusEnum);
    IList<ScheduleExecutionResult> GetAllAssociationsResults(long scheduleExecutionId, ScheduleExecutionResultStatusEnum resultStatusEnum);
    IList<ScheduleExecutionResult> GetAllByAssociationId(long associationId);
    IList<ScheduleExecutionResult> GetAllByMetadataId(long metadataId);
    IEnumerable<ScheduleExecutionResult> GetByScheduleExecutionId(long scheduleExecutionId);
    /// <summary>
    /// Takes the same input type as SaveList but is declared as a separate bulk write path.
    /// </summary>
    void BulkSaveList(IList<ScheduleExecutionResult> scheduleExecutionResults);
}
