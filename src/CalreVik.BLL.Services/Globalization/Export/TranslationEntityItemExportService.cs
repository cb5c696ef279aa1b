using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Globalization.Export
{
    /// <summary>
    /// Export service that exports all entity items for a requested language pair, - to be more precise - exports all the entities (not the keyed elements) that have translation, for the given language pair.
    /// </summary>
    /// <seealso cref="TranslationExportServiceBase{TCsvLine}" />
    public sealed class TranslationEntityItemExportService :
        TranslationExportServiceBase<TranslationEntityCsvLine>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TranslationEntityItemExportService"/> class.
        /// </summary>
        /// <param name="translationGroupService">The translation group service.</param>
        /// <param name="translationItemService">The translation item service.</param>
        /// <param name="translationService">The translation service.</param>
        public TranslationEntityItemExportService(
            ITranslationGroupService translationGroupService,
            ITranslationItemService translationItemService,
            ITranslationService translationService)
            : base(translationGroupService, translationItemService, translationService)
        {
        }

        /// <summary>
        /// Default name for the file produced by the service
        /// </summary>
        protected override string SuggestFileName()
        {
            // The name uses local time at minute precision, with the day first (ddMMyyyy_HHmm).
            // Two exports for the same reference language within one minute get the same suggested
            // name.
            return "translations_entities_" +
                   ReferenceLanguage.ISOName.GetCleanedFilename() + "_" +
                   System.DateTime.Now.ToString("ddMMyyyy_HHmm") + ".csv";
        }

        /// <summary>
        /// Of the specified item --> create a strongly typed line (attention : compute to value to translate  for each label type)
        /// </summary>
        /// <param name="item">Item we want to get the <see cref="TranslationEntityCsvLine" />'s from.</param>
        protected override IEnumerable<TranslationEntityCsvLine> GetCsvLinesForItem(TranslationItem item)
        {
            // An item with no reference label produces no lines at all. The returned label can be
            // in a language other than ReferenceLanguage; GetLabelReferenceValue warns about that
            // case.
            var referenceLabel = TranslationService.GetTranslationForElementId(
                item.TranslationGroup.TranslationGroupKey,
                item.ElementId.GetValueOrThrow(),
                ReferenceLanguage,
                true
            );

            if (referenceLabel != null)
            {
                TranslationLabel targetLabel = null;

                // When ExportExistingValue is false, targetLabel stays null. Every
                // TranslatedString is then null and is written as an empty cell to be filled in.
                if (ExportExistingValue)
                {
                    targetLabel = TranslationService.GetTranslationForElementId(
                        item.TranslationGroup.TranslationGroupKey,
                        item.ElementId.GetValueOrThrow(),
                        TargetLanguage,
                        false);
                }

                foreach (var csvLine in GenerateCsvLinesForLabel(item, referenceLabel, targetLabel))
                {
                    yield return csvLine;
                }
            }
        }

        private IEnumerable<TranslationEntityCsvLine> GenerateCsvLinesForLabel(
            TranslationItem item,
            TranslationLabel referenceLabel,
            TranslationLabel targetLabel)
        {
            // This emits one line per label type that has a value in the reference label.
            // MainLabel is always emitted, even when its value is null. referenceLabel is never
            // null here, because the caller checks it before calling.
            foreach (TranslationLabelTypes labelType in EnumTools.GetValues<TranslationLabelTypes>())
            {
                if (labelType != TranslationLabelTypes.MainLabel &&
                    referenceLabel?.GetLabelValue(labelType) == null)
                {
                    continue;
                }

                yield return new TranslationEntityCsvLine()
                {
                    TranslationGroupKey = item.TranslationGroup.TranslationGroupKey,
                    TranslationItemElementId = item.ElementId.ToString(),
                    LabelType = labelType.ToString(),
                    ReferenceString =
                        GetLabelReferenceValue(item, referenceLabel, labelType),
                    TranslatedString =
                        targetLabel?.GetLabelValue(labelType)
                };
            }
        }

        /// <summary>
        /// Get all the translation group for <see cref="TranslationEntityItemExportService"/> (filtering enity translation group only)
        /// </summary>
        protected override IEnumerable<TranslationGroup> GetGroupsToExport()
        {
            // Groups are sorted by key so that repeated exports list groups in the same order.
            return TranslationGroupService.GetAll().Where(g => g.IsEntityTranslation)
                .OrderBy(g => g.TranslationGroupKey).ToList();
        }

        /// <summary>
        /// Append the CSV file header.
        /// </summary>
        protected override void AppendHeader(System.Text.StringBuilder csv)
        {
            // The header is plain text written outside the FileHelpers engine. Its five columns
            // must follow the field order of TranslationEntityCsvLine.
            csv.AppendLine("TranslationGroupKey;ElementId;Label type;Translation in reference language;Translation to create or update");
        }
    }
}
