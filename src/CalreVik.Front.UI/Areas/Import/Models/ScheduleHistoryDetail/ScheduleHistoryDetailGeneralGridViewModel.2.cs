/*
 * Row for the general schedule history grid. It holds only the execution fields that the base
 * model's InnerLoad fills from a schedule execution result.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailGeneralGridViewModel : ScheduleHistoryDetailGridViewModelBase
    {
        public ScheduleHistoryDetailGeneralGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }

        /// <summary>
        /// Needs no metadata or URL lookups, unlike the association and data quality rows.
        /// </summary>
        public void Load(ScheduleExecutionResult scheduleExecutionResult)
        {
            InnerLoad(scheduleExecutionResult);
        }
    }
}
