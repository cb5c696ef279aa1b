/*
 * Single-operation contract that sets to null the schedule execution ids tied to a possibly null
 * schedule id.
 */
namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IFieldValueScheduleExecutionSetter
{
    void SetScheduleExecutionIdsToNull(long? scheduleId);
}
