/*
 * Shared base for rows of a schedule execution detail grid. A derived row calls InnerLoad to copy
 * the result status and, for warning and error statuses, to build the Information text from the
 * result message and its semicolon-separated complements. It can then call FormatFieldValueChanges
 * to list field value changes as HTML. The field value history service and the metadata URL
 * provider come in through the constructor, and only the provider is visible to derived classes.
 */
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Scheduler;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public abstract class ScheduleHistoryDetailGridViewModelBase
    {
        private readonly IFieldValueHistoryService _fieldValueHistoryService;
        protected readonly IMetadataUrlProvider MetadataUrlProvider;

        public string Status { get; set; }
        public string StatusLabel { get; set; }
        public string Information { get; set; }

        protected ScheduleHistoryDetailGridViewModelBase(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService)
        {
            _fieldValueHistoryService = fieldValueHistoryService;
            MetadataUrlProvider = metadataUrlProvider;
        }

        /// <summary>
        /// For any status outside the four listed below, Information is left untouched, so a
        /// derived class may set it afterwards.
        /// </summary>
        protected void InnerLoad(ScheduleExecutionResult scheduleExecutionResult)
        {
            var scheduleExecutionResultStatus = scheduleExecutionResult.ScheduleExecutionResultStatus;

            Status = scheduleExecutionResultStatus.InternalName;
            StatusLabel = scheduleExecutionResultStatus.GetLabel();

            // Statuses are compared by InternalName against the enum member names, so these four
            // names must match the stored internal names exactly, including case.
            if (scheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.Warning.ToString()
                || scheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.Failure.ToString()
                || scheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.GeneralError.ToString()
                || scheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.GeneralWarning.ToString())
            {
                // A missing result message gives null here, which
                // FormatErrorOrWarningResultMessage turns into an empty Information.
                string tmpMessage = scheduleExecutionResult.ScheduleExecutionResultMessage?.GetLabel();
                Information = FormatErrorOrWarningResultMessage(tmpMessage, scheduleExecutionResult.MessageComplement);
            }
        }

        /// <summary>
        /// Returns null when either argument is null, but returns an empty string when the service
        /// finds no histories.
        /// </summary>
        protected string FormatFieldValueChanges(long? scheduleExecutionId, FieldValueCollection fieldValues, long currentLanguageId)
        {
            string htmlInformation = string.Empty;

            if (scheduleExecutionId == null || fieldValues == null)
            {
                return null;
            }

            var fieldValueHistories = _fieldValueHistoryService.GetFieldValueHistoriesByScheduleExecution(scheduleExecutionId, fieldValues, currentLanguageId).ToList();
            foreach (var fieldValueHistory in fieldValueHistories)
            {
                var currentValue = WebUtility.HtmlEncode(GetFielValueToDisplay(fieldValueHistory.CurrentFieldValue));
                var previousValue = fieldValueHistory.PreviousFieldValue == null
                    ? string.Empty
                    : WebUtility.HtmlEncode(GetFielValueToDisplay(fieldValueHistory.PreviousFieldValue));

                if (fieldValueHistory.CurrentFieldValue != null)
                {
                    var fieldValueName = WebUtility.HtmlEncode(fieldValueHistory.CurrentFieldValue.Field.GetLabel());
                    // Each change becomes a line such as "Name: old <arrow icon> new</br>", with
                    // the field label and both values HTML-encoded. A change with no previous
                    // value shows nothing before the arrow.
                    htmlInformation += $"{fieldValueName}: {previousValue} <i class=\"fas fa-long-arrow-alt-right\"></i> {currentValue}</br>";
                }
            }

            // Only the trailing break is removed. Two changes give "A: 1 <icon> 2</br>B: x <icon>
            // y", with no break after the last line.
            return htmlInformation.EndsWith("</br>")
                ? htmlInformation.Substring(0, htmlInformation.Length - "</br>".Length)
                : htmlInformation;
        }

        private string GetFielValueToDisplay(FieldValue FieldValue)
        {
            //in case of phrase, the Value is containing the dynamic keys -> repacement operation is required to get the full resolved text
            if (FieldValue.Value.Contains("{{M:"))
            {
                return FieldValue.FullTextComputedValue;
            }

            // Any value without that marker is shown exactly as stored.
            return FieldValue.Value;
        }

        private string FormatErrorOrWarningResultMessage(string message, string messageComplement)
        {
            if (string.IsNullOrEmpty(message))
            {
                return string.Empty;
            }

            var formattedHtmlMessage = message;
            if (!string.IsNullOrEmpty(messageComplement))
            {
                string[] messageComplementArray = messageComplement.Split(';');
                // The message acts as a composite format string, and each complement fills the
                // placeholder at its position. Complements are HTML-encoded, while the message
                // itself is not. For example, "Field {0} missing in {1}" with "Name;Row 3" gives
                // "Field Name missing in Row 3". More placeholders than complements makes
                // string.Format throw FormatException.
                formattedHtmlMessage = string.Format(message, messageComplementArray.Select(WebUtility.HtmlEncode).ToArray());
            }

            return formattedHtmlMessage;
        }
    }
}
