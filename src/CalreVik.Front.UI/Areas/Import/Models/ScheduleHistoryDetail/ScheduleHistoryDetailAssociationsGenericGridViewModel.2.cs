/*
 * Groups the association rows and the data quality rows of one schedule history detail. The
 * constructor starts both lists empty, so rows can be added at once.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailAssociationsGenericGridViewModel
    {
        public List<ScheduleHistoryDetailAssociationsGridViewModel> AssociationsList { get; set; }
        public List<ScheduleHistoryDetailDataQualityGridViewModel> DataQualitiyList { get; set; }
        public ScheduleHistoryDetailAssociationsGenericGridViewModel()
        {
            AssociationsList = new List<ScheduleHistoryDetailAssociationsGridViewModel>();
            DataQualitiyList = new List<ScheduleHistoryDetailDataQualityGridViewModel>();
        }
    }
}
