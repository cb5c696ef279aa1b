/*
 * Fills a detail grid row for a result about one metadata record. It sets the shared status and
 * message through InnerLoad, then the label, type label, icon, color and id, a redirect link when
 * the record may be opened, and, for updates, the list of changed fields.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Contracts.Constants.Scheduler;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailMetadataGridViewModel : ScheduleHistoryDetailGridViewModelBase
    {
        public ScheduleHistoryDetailMetadataGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }

        public string MetadataMainLabel { get; set; }
        public string MetadataTypeLabel { get; set; }
        public string MetadataTypeIconPath { get; set; }
        public string MetadataTypeIconColor { get; set; }
        public long? MetadataId { get; set; }

        public string RedirectUrl { get; set; }

        public void Load(ScheduleExecutionResult scheduleExecutionResult, MetadataInstance metadata, MetadataType metadataType,
            string metadataTypePicture,
            INavigationRightsCache userRights, Language importLanguage, bool recycleBinRight,
            Dictionary<long, string> valueListChoiceLabelDictionary,
            IValueListChoiceService valueListChoiceService)
        {
            // InnerLoad runs first so the status fields are set; for Updated results Information
            // is then overwritten, possibly with null when FormatFieldValueChanges has no
            // execution id or field values.
            InnerLoad(scheduleExecutionResult);

            // MetadataId comes from the result, not from the metadata instance passed in.
            var metadataId = scheduleExecutionResult.MetadataId;
            var scheduleExecutionId = scheduleExecutionResult.ScheduleExecutionId;

            MetadataMainLabel = metadata.GetMainLabel();
            MetadataTypeLabel = metadataType.GetLabel();
            MetadataTypeIconPath = metadataTypePicture;
            MetadataTypeIconColor = metadataType.Color;
            MetadataId = metadataId;

            // A deleted record gets a link only if it can be recovered and the user has the
            // recycle bin right; otherwise RedirectUrl stays null. The link targets the advanced
            // sheet and is computed with the given rights cache.
            if (!metadata.IsDeleted || (recycleBinRight == true && metadata.CanBeRecovered))
            {
                RedirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadata, userRights,
                    MetadataRedirectionModes.AdvancedSheet);
            }

            // Si on est sur une UPDATE de métadonnées, afficher les champs modifiés
            if (scheduleExecutionResult.ScheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.Updated.ToString())
            {
                // Updated is not the failure status handled in InnerLoad, so this
                // never replaces an error message.
                Information = FormatFieldValueChanges(scheduleExecutionId, metadata?.FieldValues, importLanguage, valueListChoiceLabelDictionary, valueListChoiceService);
            }
        }
    }
}
