/*
 * Dashboard model for one metadata instance: it adds the last tracked action time and its display
 * text to the field-and-tracking view model it extends. Callers build it with the field evaluator
 * and HTTP context accessor, then call InnerLoad. InnerLoad passes the services on to the base
 * loader, together with the domain id taken from the instance itself.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using Microsoft.AspNetCore.Http;
using System;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    /// <summary>
    /// Base class for models displaying MetadataInstances in the Dashboard.
    /// </summary>
    public class DashboardMetadataInstanceModelBase : MetadataInstanceWithFieldAndTrackingViewModel
    {
        /// <summary>
        /// Only hands its dependencies to the base constructor; the model holds no instance data
        /// until InnerLoad runs.
        /// </summary>
        public DashboardMetadataInstanceModelBase(IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor) : base(fieldValueEvaluator, httpContextAccessor)
        {

        }

        /// <summary>
        /// The last tracked date for the metadataInstance.
        /// </summary>
        public DateTime? ActionTime { get; set; }
        /// <summary>
        /// Recomputed from ActionTime on every read, so it always matches the current ActionTime
        /// value; it has no setter of its own.
        /// </summary>
        public string FormattedActionTime { get { return DateTimeTools.FormatToLightDisplay(ActionTime); } }        

        // Loads this model from a metadataInstance.
        public void InnerLoad(MetadataInstance metadataInstance,
            ITranslationContext translationContext,
            IUserService userService,
            INavigationRightsCache navigationRights,
            INavigationContextManager navigationContext,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService, 
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IWorkflowEngine workflowEngine,
            IValueListChoiceService valueListChoiceService)
        {
            // Delegates all loading to the base overload and fills in the arguments this signature
            // leaves out: null as the second argument, the domain id read from the instance, and
            // false as the final flag.
            base.InnerLoad(metadataInstance, null, translationContext, userService, 
                navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, 
                workflowEngine, valueListChoiceService, metadataInstance.GetDomainId(), false);
        }


    }
}
