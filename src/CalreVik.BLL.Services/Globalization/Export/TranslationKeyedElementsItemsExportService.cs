/*
 * Exports user interface translations to CSV, one row per translation item and label type, pairing
 * the reference language text with the target language text. It plugs into the shared export base
 * by naming the file, choosing the groups, writing the header and producing the rows for each
 * item. Only groups flagged as UI translations are exported, ordered by key.
 */
using CalreVik.BLL.Core;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Formats;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CalreVik.BLL.Services.Globalization.Export
{
    public sealed class TranslationKeyedElementsItemsExportService : TranslationExportServiceBase<TranslationKeyedElementItemCsvLine>
    {
        public TranslationKeyedElementsItemsExportService(
            ITranslationGroupService translationGroupService,
            ITranslationItemService translationItemService,
            ITranslationService translationService)
            : base(translationGroupService, translationItemService, translationService)
        {
        }

        /// <summary>
        /// Builds the name from translations_ui_, the reference language ISO name cleaned for file
        /// use, the local time as day, month, year, hour and minute, and a .csv extension.
        /// </summary>
        protected override string SuggestFileName()
        {
            var fileName = "translations_ui_" + FileTools.GetCleanedFilename(ReferenceLanguage.ISOName) + "_" + System.DateTime.Now.ToString(@"ddMMyyyy_HHmm") + ".csv";
            return fileName;
        }

        /// <summary>
        /// The reference label is requested with the flag set to true and the target label with
        /// false. The target is read only when existing values are exported; otherwise every
        /// translated cell stays null.
        /// </summary>
        protected override IEnumerable<TranslationKeyedElementItemCsvLine> GetCsvLinesForItem(TranslationItem item)
        {
            var refLabel = this.TranslationService.GetTranslationForKey(item.TranslationGroup.TranslationGroupKey, item.ElementStringKey, this.ReferenceLanguage, true);
            TranslationLabel targetLabel = null;
            if (ExportExistingValue)
            {
                targetLabel = this.TranslationService.GetTranslationForKey(item.TranslationGroup.TranslationGroupKey, item.ElementStringKey, this.TargetLanguage, false);
            }
            return this.GenerateCsvLinesForLabel(item, refLabel, targetLabel);
        }

        /// <summary>
        /// This lazy iterator runs over every label type: the main label always gets a row, and
        /// other types get one only when the reference label has a value for them, so a null
        /// reference label gives just the main row.
        /// </summary>
        private IEnumerable<TranslationKeyedElementItemCsvLine> GenerateCsvLinesForLabel(TranslationItem item, TranslationLabel referenceLabel, TranslationLabel targetLabel)
        {
            var labelTypes = EnumTools.GetValues<TranslationLabelTypes>();
            foreach (var labelType in labelTypes)
            {
                if (labelType == TranslationLabelTypes.MainLabel || referenceLabel?.GetLabelValue(labelType) != null)
                {
                    var line = new TranslationKeyedElementItemCsvLine();
                    var group = item.TranslationGroup;
                    line.TranslationGroupKey = group.TranslationGroupKey;
                    line.TranslationItemKey = item.ElementStringKey;
                    line.LabelType = labelType.ToString();
                    line.ReferenceString = this.GetLabelReferenceValue(item, referenceLabel, labelType);
                    line.TranslatedString = targetLabel?.GetLabelValue(labelType);
                    yield return line;
                }
            }
        }

        protected override IEnumerable<TranslationGroup> GetGroupsToExport()
        {
            return TranslationGroupService.GetAll().Where(g => g.IsUITranslation).OrderBy(g => g.TranslationGroupKey).ToList();
        }

        protected override void AppendHeader(StringBuilder csv)
        {
            // 1. header
            csv.AppendLine("TranslationGroupKey;TranslationItemKey;Label type;Translation in reference language;Translation to create or update");
        }
    }
}
