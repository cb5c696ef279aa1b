/*
 * Groups the association rows and data-quality rows of a schedule history detail into one grid
 * model.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail;

public class ScheduleHistoryDetailAssociationsGenericGridViewModel
{
    public List<ScheduleHistoryDetailAssociationsGridViewModel> AssociationsList { get; set; }
    public List<ScheduleHistoryDetailDataQualityGridViewModel> DataQualitiyList { get; set; }
    /// <summary>
    /// Both lists start empty, so a grid can be rendered with no rows when nothing is added.
    /// </summary>
    public ScheduleHistoryDetailAssociationsGenericGridViewModel()
    {
        AssociationsList = new List<ScheduleHistoryDetailAssociationsGridViewModel>();
        DataQualitiyList = new List<ScheduleHistoryDetailDataQualityGridViewModel>();
    }
}
