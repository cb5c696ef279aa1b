/*
 * Fills one metadata row of a schedule execution detail grid. Load first runs the shared InnerLoad
 * for the status and message text. It then copies the metadata label, type label, icon path and
 * id, and asks the URL provider for a redirect link in links treatment mode. For a warning with
 * metadata modifications, Information is replaced by the HTML list of this execution's field value
 * changes, resolved in the import language.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Scheduler;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailMetadataGridViewModel : ScheduleHistoryDetailGridViewModelBase
    {
        public ScheduleHistoryDetailMetadataGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService)
            : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }
        
        public string MetadataMainLabel { get; set; }
        public string MetadataTypeLabel { get; set; }
        public string MetadataTypeIconPath { get; set; }
        public long? MetadataId { get; set; }
        public string RedirectUrl { get; set; }

        public void Load(
            ScheduleExecutionResult scheduleExecutionResult,
            MetadataInstance metadata,
            MetadataType metadataType,
            string metadataTypePicture,
            INavigationRightsCache userRights,
            long importLanguageId)
        {
            InnerLoad(scheduleExecutionResult);

            // The id is taken from the execution result, not from the metadata instance.
            var metadataId = scheduleExecutionResult.MetadataId;
            var scheduleExecutionResultId = scheduleExecutionResult.ScheduleExecutionId;

            MetadataMainLabel = metadata.GetMainLabel();
            MetadataTypeLabel = metadataType.GetLabel();
            MetadataTypeIconPath = metadataTypePicture;
            MetadataId = metadataId;
            RedirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadata, userRights, MetadataRedirectionModes.LinksTreatment);

            // This check runs after InnerLoad, so for this status the field change list replaces
            // any message text InnerLoad set.
            if (scheduleExecutionResult.ScheduleExecutionResultStatus.InternalName == ScheduleExecutionResultStatusEnum.WarningWithMetadataModifications.ToString())
            {
                Information = FormatFieldValueChanges(scheduleExecutionResultId, metadata?.FieldValues, importLanguageId);
            }
        }
    }
}
