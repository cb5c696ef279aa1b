/*
 * Shared base for the execution detail grid rows. InnerLoad sets the status and its label and, for
 * error and warning results, a message built by FormatErrorOrWarningResultMessage; subclasses call
 * it first and may then fill Information themselves. FormatFieldValueChanges builds the HTML list
 * of changed fields for an execution. It uses GetFieldValueToDisplay to turn each stored value
 * into text, caching value list labels in a dictionary owned by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Parsing;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.ValueLists;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public abstract class ScheduleHistoryDetailGridViewModelBase
    {
        /// <summary>
        /// Used only by FormatFieldValueChanges to fetch the history of field changes for an
        /// execution.
        /// </summary>
        private readonly IFieldValueHistoryService _fieldValueHistoryService;

        /// <summary>
        /// Exposed to subclasses so they can compute redirect URLs for the records they show.
        /// </summary>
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
        /// Information is only set for the InError and InWarning statuses (a line the import skipped, say). For any other status it
        /// keeps whatever a subclass assigns after this call. A missing message gives an empty
        /// string.
        /// </summary>
        protected void InnerLoad(ScheduleExecutionResult scheduleExecutionResult)
        {
            var scheduleExecutionResultStatus = scheduleExecutionResult.ScheduleExecutionResultStatus;
            Status = scheduleExecutionResultStatus.InternalName;
            StatusLabel = scheduleExecutionResultStatus.GetLabel();

            // Statuses are matched by comparing InternalName with the enum member names.
            if (scheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.InError.ToString()
                || scheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.InWarning.ToString())
            {
                var message = scheduleExecutionResult.ScheduleExecutionResultMessage?.GetLabel();
                Information = FormatErrorOrWarningResultMessage(message, scheduleExecutionResult.MessageComplement);
            }
        }

        /// <summary>
        /// Returns null when there is no execution id or no field values, and an empty string when
        /// the history is empty. Each change becomes "label: previous, arrow icon, current", with
        /// all three parts HTML-encoded, and the lines are joined by "&lt;/br&gt;". For example, a
        /// field Priority going from Low to High yields "Priority: Low", the arrow, then "High". A
        /// missing previous value shows as an empty string.
        /// </summary>
        protected string FormatFieldValueChanges(long? scheduleExecutionId, FieldValueCollection fieldValues, Language importLanguage,
            Dictionary<long, string> valueListChoiceLabelDictionary,
            IValueListChoiceService valueListChoiceService)
        {
            List<string> results = new List<string>();

            if (!scheduleExecutionId.HasValue || fieldValues == null)
            {
                return null;
            }

            // The history is filtered by the given field values and the import language id, so
            // importLanguage must have an Id.
            var fieldValueChanges = _fieldValueHistoryService.GetFieldValueHistoriesByScheduleExecution(scheduleExecutionId, fieldValues, importLanguage.Id.Value).ToList();
            foreach (var fieldValueHistoryModel in fieldValueChanges)
            {
                var computedCurrentValue = GetFieldValueToDisplay(fieldValueHistoryModel.CurrentFieldValue, valueListChoiceLabelDictionary, valueListChoiceService, importLanguage);

                var computedPreviousValue = fieldValueHistoryModel.PreviousFieldValue == null
                    ? string.Empty
                    : GetFieldValueToDisplay(fieldValueHistoryModel.PreviousFieldValue, valueListChoiceLabelDictionary, valueListChoiceService, importLanguage);

                if (fieldValueHistoryModel.CurrentFieldValue != null)
                {
                    var fieldLabel = fieldValueHistoryModel.CurrentFieldValue.Field.GetLabel();
                    results.Add(WebUtility.HtmlEncode(fieldLabel) + ": " + WebUtility.HtmlEncode(computedPreviousValue) + " <i class=\"fas fa-long-arrow-alt-right\"></i> " + WebUtility.HtmlEncode(computedCurrentValue));
                }
            }

            return string.Join("</br>", results);
        }

        /// <summary>
        /// Permet de calculer la valeur à afficher
        /// dans la grille d'historique d'exécution des traitements.
        /// </summary>
        private string GetFieldValueToDisplay(FieldValue fieldValue,
            Dictionary<long, string> valueListChoiceLabelDictionary,
            IValueListChoiceService valueListChoiceService,
            Language language)
        {
            if (CalreVikRegex.PredefinedListStorageFormat().IsMatch(fieldValue.Value))
            {
                // cas d'une liste prédéfinie simple ou multiple
                var values = new List<string>();

                // Example: a stored "[12;40]" gives ids 12 and 40. Each is parsed with long.Parse,
                // mapped to its label in the given language, and the labels are joined with ';'.
                var ids = fieldValue.Value.TrimStart('[').TrimEnd(']').Split(';').Select(long.Parse);
                foreach (var predefinedListValueId in ids)
                {
                    if (!valueListChoiceLabelDictionary.TryGetValue(predefinedListValueId, out var valueListChoiceLabel))
                    {
                        // optimisation performance : on récupère les labels des valeurs
                        // de liste prédéfinies qu'une fois pour toute (ne changent pas pendant l'import)
                        var predefinedListValue = valueListChoiceService.GetById(predefinedListValueId);
                        valueListChoiceLabel = predefinedListValue.GetLabel(language);
                        // The caller's dictionary is filled in place, so later rows of the same
                        // import reuse labels fetched here, and each id reaches the service at
                        // most once per dictionary.
                        valueListChoiceLabelDictionary.Add(predefinedListValueId, valueListChoiceLabel);
                    }
                    values.Add(valueListChoiceLabel);
                }

                return string.Join(';', values);
            }
            else if (fieldValue.Value.Contains("{{M:"))
            {
                var fieldValueLabel = fieldValue.FullTextComputedValue;

                return fieldValueLabel;
            }
            else
            {
                return fieldValue.Value;
            }
        }

        private string FormatErrorOrWarningResultMessage(string message, string messageComplement)
        {
            if (string.IsNullOrEmpty(message))
            {
                return string.Empty;
            }

            var formatedMessage = message;
            if (!string.IsNullOrEmpty(messageComplement))
            {
                var args = messageComplement.Split(';');
                formatedMessage = string.Format(message, args.Select(WebUtility.HtmlEncode).ToArray());
            }

            return formatedMessage;
        }
    }
}
