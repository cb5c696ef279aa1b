using System.Collections.Concurrent;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    /// <summary>
    /// Grid row for results tied to no record. Only the status and, for error and warning statuses, the
    /// message are filled.
    /// </summary>
    public class ScheduleHistoryDetailGeneralGridViewModel : ScheduleHistoryDetailGridViewModelBase
    {
        public ScheduleHistoryDetailGeneralGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }

        public void Load(ScheduleExecutionResult scheduleExecutionResult)
        {
            InnerLoad(scheduleExecutionResult);
        }
    }
}
