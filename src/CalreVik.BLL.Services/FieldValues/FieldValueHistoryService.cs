/*
 * Pairs each field value written by one schedule execution with the field value it superseded. For
 * each value of that execution, the previous one is the latest value of the same field created
 * strictly earlier, either in the import language or with no language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.FieldValues
{
    public class FieldValueHistoryModel
    {
        public FieldValue CurrentFieldValue { set; get; }
        public FieldValue PreviousFieldValue { set; get; }
    }

    public class FieldValueHistoryService : IFieldValueHistoryService
    {
        /// <summary>
        /// Because this is an iterator, the missing-id exception surfaces on first enumeration, not
        /// at the call; a null collection yields nothing.
        /// </summary>
        public IEnumerable<FieldValueHistoryModel> GetFieldValueHistoriesByScheduleExecution(
            long? scheduleExecutionId,
            FieldValueCollection fieldValueCollection,
            long importLanguageId)
        {
            if (!scheduleExecutionId.HasValue)
            {
                throw new ArgumentNullException(nameof(scheduleExecutionId));
            }
            if (fieldValueCollection == null)
            {
                yield break;
            }

            // Materialized once so that the whole collection can be rescanned for each current
            // value.
            var fieldValues = fieldValueCollection.GetList().ToList();
            var fieldValuesByCurrentScheduleExecution =
                fieldValues.Where(fv => fv.ScheduleExecutionId == scheduleExecutionId);
            foreach (FieldValue current in fieldValuesByCurrentScheduleExecution)
            {
                var model = new FieldValueHistoryModel
                {
                    CurrentFieldValue = current,
                    PreviousFieldValue = fieldValues.Where(fv => fv.FieldId == current.FieldId && (fv.LanguageId == importLanguageId || fv.LanguageId == null) && fv.CreationTime < current.CreationTime)
                    .MaxBy(fv => fv.CreationTime),
                };

                yield return model;
            }
        }
    }
}
