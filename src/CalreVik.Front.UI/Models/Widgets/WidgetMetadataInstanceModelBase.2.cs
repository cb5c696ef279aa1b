/*
 * Base model for widget rows that show one metadata instance. It adds an action time to the
 * field-and-tracking view model it extends, and passes loading through to the inherited
 * eleven-argument InnerLoad. The last-visualization widget calls InnerLoad and then sets
 * ActionTime from the tracked creation time, converted to the user's time zone.
 */
#region Using directives

using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Services.Abstractions.DataAccess.Pagination;
using CalreVik.Front.UI.Models.Portal;
using System;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

#endregion

namespace CalreVik.Front.UI.Models.Widgets
{
    /// <summary>
    /// Widget metadata instance model base
    /// </summary>
    public class WidgetMetadataInstanceModelBase : MetadataInstanceWithFieldAndTrackingViewModel
    {
        /// <summary>
        /// Instantiates a new instance of widget metadata instance model base
        /// </summary>
        /// <param name="fieldValueEvaluator">Field value evaluator</param>
        public WidgetMetadataInstanceModelBase(IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator) { }

        /// <summary>
        /// Action datetime
        /// </summary>
        public DateTime? ActionTime { get; set; }

        /// <summary>
        /// A shorter overload for widgets that have nothing to pass in the second position of the
        /// inherited loader. Each service goes through unchanged and in the same order.
        /// </summary>
        public void InnerLoad(MetadataInstance metadataInstance, ITranslationContext translationContext, IUserService userService, INavigationRightsCache navigationRights,
                              INavigationContextManager navigationContext, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
                              IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine)
        {
            // Passes null as the second argument to the inherited overload. ActionTime is not set
            // here, so callers set it after this returns.
            InnerLoad(metadataInstance, null, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider,
                      updateWorkflowService, metadataInstanceHierarchyService, workflowEngine);
        }
    }
}
