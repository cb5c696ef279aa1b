/*
 * Serves an administration grid of event triggers grouped by their metadata creation origin. The
 * action reads the workflow, the workflow's metadata-type links and every non-deletion trigger,
 * then folds the triggers into one group per origin. Each trigger is flagged when a link matches
 * it, and the groups go back as a Kendo data source result.
 */
namespace CalreVik.Front.UI.Areas.Administration.Controllers.Workflows
{
    #region Libraries

    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Entities.Workflows;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using Front.BLL.MVC.Controllers;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Models.Workflows;

    #endregion Libraries

    [Area("Administration")]
    public class EventsController : CalreVikControllerBase
    {
        #region Fields

        private readonly IEventTriggerService _eventTriggerService;
        private readonly IMetadataTypesWorkflowService _metadataTypesWorkflowService;
        private readonly IWorkflowService _workflowService;

        #endregion Fields

        #region Constructors

        public EventsController(IEventTriggerService eventTriggerService, IMetadataTypesWorkflowService metadataTypesWorkflowService, IWorkflowService workflowService)
        {
            _eventTriggerService = eventTriggerService;
            _metadataTypesWorkflowService = metadataTypesWorkflowService;
            _workflowService = workflowService;
        }

        #endregion Constructors

        #region Methods

        #region Actions

        /// <summary>
        /// Grouping example: triggers A (origin 5, operation 1), B (origin 5, operation 2) and C
        /// (origin 7, operation 1) give two groups. Origin 5 holds operations [1, 2] with triggers
        /// [A, B], and origin 7 holds [1] with [C]. The Operation and EventsTrigger lists gain one
        /// entry per trigger, so they line up by index.
        /// </summary>
        public IActionResult GetEventsTrigger(long id, [DataSourceRequest] DataSourceRequest request)
        {
            List<OriginByOperationViewModel> listOptVm = new List<OriginByOperationViewModel>();
            IEnumerable<MetadataTypesWorkflow> listMetaTypeWorkflow = new List<MetadataTypesWorkflow>();
            // An id with no workflow leaves the link list empty, so every trigger comes back
            // unchecked.
            var workflow = _workflowService.GetById(id, allowNonExisting: true);
            if (workflow != null)
            {
                listMetaTypeWorkflow = _metadataTypesWorkflowService.GetByWorkflowId(workflow.Id!.Value);
            }

            var listEventtrigger = _eventTriggerService.GetAll().Where(et => !et.IsDeletionTrigger());
            foreach (var eventTrigger in listEventtrigger)
            {
                OriginByOperationViewModel? originVM = null;
                if (listOptVm.Any(o => o.Origin.Id == eventTrigger.MetadataCreationOriginId))
                {
                    originVM = listOptVm.First(o => o.Origin.Id == eventTrigger.MetadataCreationOriginId);
                }
                else
                {
                    // A new group has no origin loaded yet. The Origin.Load below gives it the id
                    // that later triggers of the same origin are matched on.
                    originVM = new OriginByOperationViewModel();
                    listOptVm.Add(originVM);
                }

                OperationViewModel opVM = new OperationViewModel();
                opVM.Load(eventTrigger.MetadataOperation!);
                originVM.Operation.Add(opVM);

                // Runs for every trigger, so an existing group's origin is reloaded from each of
                // its triggers.
                originVM.Origin.Load(eventTrigger.MetadataCreationOrigin!);

                var eventTriggerVM = new EventTriggerViewModel();
                eventTriggerVM.Id = eventTrigger.Id!.Value;

                // The flag matches a linked trigger's operation and origin pair, not its id, so
                // any trigger that shares both ids with a linked one is checked.
                if (listMetaTypeWorkflow.Any(m => m.EventTrigger.MetadataOperationId == eventTrigger.MetadataOperationId && m.EventTrigger.MetadataCreationOriginId == eventTrigger.MetadataCreationOriginId))
                {
                    eventTriggerVM.IsChecked = true;
                }
                originVM.EventsTrigger.Add(eventTriggerVM);
            }

            // Paging, sorting and filtering from the Kendo request are applied to the group list
            // in memory.
            return Json(listOptVm.ToDataSourceResult(request));
        }

        #endregion Actions

        #endregion Methods
    }
}
