/*
 * Declares one query returning field value history models for a nullable schedule execution id, a
 * field value collection and an import language id.
 */
using CalreVik.BLL.Core.Collections.Fields;

namespace CalreVik.BLL.Services.FieldValues;

public interface IFieldValueHistoryService
{
    IEnumerable<FieldValueHistoryModel> GetFieldValueHistoriesByScheduleExecution(long? scheduleExecutionId, FieldValueCollection fieldValueCollection, long importLanguageId);
}
