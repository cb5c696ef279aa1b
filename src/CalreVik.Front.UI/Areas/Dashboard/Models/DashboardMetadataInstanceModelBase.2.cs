using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using System;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    /// <summary>
    /// Shared base for dashboard items; each subclass sets ActionTime in its own Load.
    /// </summary>
    public class DashboardMetadataInstanceModelBase : MetadataInstanceWithFieldAndTrackingViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardMetadataInstanceModelBase" /> class.
        /// </summary>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        public DashboardMetadataInstanceModelBase(IFieldValueEvaluator fieldValueEvaluator)
            : base(fieldValueEvaluator)
        {
        }

        public DateTime? ActionTime { get; set; }
        
        /// <summary>
        /// Recomputed on every read from ActionTime; a null ActionTime is handed to
        /// FormatToLightDisplay as it is.
        /// </summary>
        public string FormattedActionTime
        {
            get
            {
                return DataTypeConversionManager.FormatToLightDisplay(this.ActionTime);
            }
        }
        /// <summary>
        /// Inners the load.
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="translationContext">The translation context.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="navigationRights">The navigation rights.</param>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="metadataUrlProvider">The metadata URL provider.</param>
        /// <param name="updateWorkflowService">The update workflow service.</param>
        /// <param name="metadataInstanceHierarchyService">metadata instance hierarchy service.</param>
        /// <param name="workflowEngine">workflow engine.</param>
        public void InnerLoad(MetadataInstance metadataInstance, 
            ITranslationContext translationContext,
            IUserService userService,
            INavigationRightsCache navigationRights,
            INavigationContextManager navigationContext,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IWorkflowEngine workflowEngine)
        {
            // Always passes null for the second argument and false for the last one, so every
            // dashboard item is loaded with the same fixed settings whatever the subclass.
            base.InnerLoad(metadataInstance, null, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, false);
        }
    }
}
