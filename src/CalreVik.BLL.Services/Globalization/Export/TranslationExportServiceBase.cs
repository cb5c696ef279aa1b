using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FileHelpers;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;

namespace CalreVik.BLL.Services.Globalization.Export
{
    /// <summary>
    /// Translation CSV Export Service Base
    /// </summary>
    /// <typeparam name="TCsvLine">The type of the CSV line.</typeparam>
    /// <seealso cref="CsvExportServiceBase" />
    /// <seealso cref="ITranslationExportService" />
    public abstract class TranslationExportServiceBase<TCsvLine> :
        CsvExportServiceBase,
        ITranslationExportService
        where TCsvLine : FlatFileLine, ITranslationCsvLine
    {
        /// <summary>
        /// The logger for this class
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Translation groups service.
        /// </summary>
        protected readonly ITranslationGroupService TranslationGroupService;

        /// <summary>
        /// Translation items service.
        /// </summary>
        protected readonly ITranslationItemService TranslationItemService;

        /// <summary>
        /// Translation values service.
        /// </summary>
        protected readonly ITranslationService TranslationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslationExportServiceBase{TCsvLine}"/> class.
        /// </summary>
        /// <param name="translationGroupService">The translation group service.</param>
        /// <param name="translationItemService">The translation item service.</param>
        /// <param name="translationService">The translation service.</param>
        protected TranslationExportServiceBase(
            ITranslationGroupService translationGroupService,
            ITranslationItemService translationItemService,
            ITranslationService translationService)
        {
            TranslationGroupService = translationGroupService;
            TranslationItemService = translationItemService;
            TranslationService = translationService;
        }

        /// <summary>
        /// Of the specified item --> create as much as needded <typeparamref name="TCsvLine" />'s.
        /// </summary>
        /// <param name="item">Item we want to get the <typeparamref name="TCsvLine" />'s from.</param>
        protected abstract IEnumerable<TCsvLine> GetCsvLinesForItem(TranslationItem item);

        /// <summary>
        /// Get the groups to export.
        /// </summary>
        protected abstract IEnumerable<TranslationGroup> GetGroupsToExport();

        /// <summary>
        /// Gets or sets the reference language.
        /// </summary>
        /// <value>
        /// The reference language.
        /// </value>
        public Language ReferenceLanguage { get; set; }

        /// <summary>
        /// Gets or sets the target language.
        /// </summary>
        /// <value>
        /// The language to translate into.
        /// </value>
        public Language TargetLanguage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to export existing not null and not empty value.
        /// </summary>
        /// <value>
        /// <c>true</c> if [export existing value] ; otherwise empty value only.
        /// </value>
        public bool ExportExistingValue { get; set; }

        /// <summary>
        /// The complete list of ALL the domains that will be eligible for export.
        /// </summary>
        public List<Domain> DomainsToExport { get; set; }

        /// <summary>
        /// Generates export file.
        /// </summary>
        /// <returns>IFileExportResult</returns>
        public override IGenerateFileResult GenerateFile()
        {
            // All three properties are checked before MessageList is cleared. A rejected call
            // therefore leaves the previous run's messages intact.
            if (ReferenceLanguage == null)
            {
                throw new InvalidOperationException("The mandatory property ReferenceLanguage is not set.");
            }

            if (TargetLanguage == null)
            {
                throw new InvalidOperationException("The mandatory property TargetLanguage is not set.");
            }

            if (DomainsToExport == null)
            {
                throw new InvalidOperationException("The mandatory property DomainsToExport is not set.");
            }

            // Clearing MessageList stops warnings from an earlier run on the same instance from
            // leaking into this result. The result status is always SuccessfulExport; problems
            // surface only as warnings in MessageList.
            MessageList.Clear();
            Logger.Info("Exporting translations file in language " + ReferenceLanguage.EnglishName + " for integration of language " + TargetLanguage.EnglishName);
            var content = GetFileContent();

            var file = GetFile(content);

            return new GenerateFileResult(ExportStatusEnum.SuccessfulExport, file, MessageList);
        }

        /// <summary>
        /// Get the file content string.
        /// </summary>
        private StringBuilder GetFileContent()
        {
            var engine = new FileHelperAsyncEngine<TCsvLine>();
            engine.Encoding = Encoding;
            var csv = new StringBuilder();

            // The header goes into the buffer before the engine starts writing, so it stays the
            // first line. The engine itself writes no header.
            AppendHeader(csv);

            // The engine writes through this StringWriter into the same StringBuilder that the
            // header and the group separators are appended to.
            var stringWriter = new StringWriter(csv);

            using (engine.BeginWriteStream(stringWriter))
            {
                // The groups are materialized once so they can be counted for the log and then
                // iterated.
                var groups = GetGroupsToExport().ToList();

                Logger.Debug("Found " + groups.Count + " groups to export.");

                foreach (var group in groups)
                {
                    var itemList = GetItemsForGroup(group).ToList();

                    Logger.Debug("Found " + itemList.Count + " items in group " + group.TranslationGroupKey + " to export.");

                    foreach (var entityTranslationItem in itemList)
                    {
                        //Translate each requested languages for all the labels
                        foreach (var csvLine in GetCsvLinesForItem(entityTranslationItem))
                        {
                            WriteLine(engine, csvLine);
                        }
                    }

                    // Add an empty line after a group
                    csv.Append(Environment.NewLine);
                }
            }

            // Closing the StringWriter does not discard the StringBuilder, so csv still holds the
            // full content.
            stringWriter.Close();

            return csv;
        }

        /// <summary>
        /// Append the CSV file header.
        /// </summary>
        /// <param name="csv">The CSV file content.</param>
        protected abstract void AppendHeader(StringBuilder csv);

        private void WriteLine(FileHelperAsyncEngine<TCsvLine> engine, TCsvLine line)
        {
            engine.WriteNext(line);
        }

        /// <summary>
        /// Get the label value for reference language
        /// </summary>
        /// <param name="item">Entity containing needded label.</param>
        /// <param name="label">Label to request in requested label.</param>
        /// <param name="labelType">Type of the label to get.</param>
        protected string GetLabelReferenceValue(TranslationItem item, TranslationLabel label, TranslationLabelTypes labelType)
        {
            var group = item.TranslationGroup;

            // A null label does not stop the export. The placeholder text is written in the
            // reference column and a warning is recorded.
            if (label == null)
            {
                this.MessageList.Add(new ExecutionMessage(MessageLevelEnum.Warning,
                    "No translation available for " +
                    item.TranslationGroup.TranslationGroupKey + "/" + item.ElementStringKey + item.ElementId +
                    " in any language."));

                return "MISSING TRANSLATION";
            }

            // A label in another language still supplies its value. This method runs once per
            // label type, so one item can add several identical warnings.
            if (label.Language != ReferenceLanguage)
            {
                this.MessageList.Add(new ExecutionMessage(MessageLevelEnum.Warning,
                    "Missing reference translation for " + group.TranslationGroupKey + "/" +
                    item.ElementStringKey + item.ElementId +
                    " in requested language. Used default application language"));
            }

            return label.GetLabelValue(labelType);
        }

        /// <summary>
        /// Gets all the items to export.
        /// </summary>
        /// <param name="group">The group.</param>
        protected IEnumerable<TranslationItem> GetItemsForGroup(TranslationGroup group)
        {
            // Invalid items are skipped. Ordering by ElementStringKey, then ElementId, keeps the
            // item order within a group stable between exports.
            return TranslationItemService.GetAllForGroup(group).Where(i => i.IsValid()).OrderBy(i => i.ElementStringKey)
                .ThenBy(i => i.ElementId).ToList();
        }
    }
}
