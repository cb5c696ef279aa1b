/*
 * Groups one creation origin with its operations and event triggers, so the workflow screens can
 * show them together.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class OriginByOperationViewModel
    {
        /// <summary>
        /// All three members start out non-null, so a view can read them and loop over the lists
        /// even when nothing has been added.
        /// </summary>
        public OriginByOperationViewModel()
        {
            Origin = new OriginViewModel();
            Operation = new List<OperationViewModel>();
            EventsTrigger = new List<EventTriggerViewModel>();
        }
        public OriginViewModel Origin { get; set; }
        public List<OperationViewModel> Operation { get; set; }
        public List<EventTriggerViewModel> EventsTrigger { get; set; }
    }
}
