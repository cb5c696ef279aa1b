#region Using directives

using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Statistic;
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;

#endregion

namespace CalreVik.Front.UI.Models.Widgets.LastVisualization
{
    /// <summary>
    /// Widget model for latest metadata instances access by current user
    /// </summary>
    public class WidgetLastMetadataInstanceVisualizedModel : WidgetMetadataInstanceModelBase
    {    
        /// <summary>
        /// Instantiates a new instance of widget last metadata instance view model
        /// </summary>
        /// <param name="fieldValueEvaluator">Field value evaluator</param>
        public WidgetLastMetadataInstanceVisualizedModel(IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator) { }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="metadataInstance">Metadata instance</param>
        /// <param name="translationContext">Translation context</param>
        /// <param name="userService">User service</param>
        /// <param name="navigationRights">Navigation rights</param>
        /// <param name="navigationContext">Navigation context</param>
        /// <param name="metadataInstanceService">Metadata instance service</param>
        /// <param name="metadataUrlProvider">Metdata URL provider</param>
        /// <param name="actionTracking">Action tracking(s)</param>
        /// <param name="updateWorkflowService">Update workflow service</param>
        /// <param name="metadataInstanceHierarchyService">Metadata instance hierarchy service</param>
        /// <param name="workflowEngine">Workflow engine</param>
        public void Load(MetadataInstance metadataInstance, ITranslationContext translationContext, IUserService userService, INavigationRightsCache navigationRights,
                         INavigationContextManager navigationContext, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
                         IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine,
                         ActionTracking actionTracking)
        {             
            // The instance data is loaded first and the action time is set afterwards, so nothing
            // in the shared load can overwrite ActionTime.
            InnerLoad(metadataInstance, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService,
                      metadataInstanceHierarchyService, workflowEngine);
            // ActionTime is the time of the tracked view, converted into the user's time zone, not
            // the instance's own dates. actionTracking must not be null.
            ActionTime = DataTypeConversionManager.ConvertToTimeZoneUser(actionTracking.CreationTime);
        }
    }

    /// <summary>
    /// Widget last visualization model
    /// </summary>
    public class WidgetLastVisualizationModel
    {        
        /// <summary>
        /// Instantiates a new instance of WidgetLastVisualizationModel
        /// </summary>
        public WidgetLastVisualizationModel()
        {
            // The list starts empty, so a view can render a user with no history without a null
            // check.
            WidgetLastMetadataInstanceVisualizedModels = new List<WidgetLastMetadataInstanceVisualizedModel>();
        }

        /// <summary>
        /// List of metadata instances
        /// </summary>
        public List<WidgetLastMetadataInstanceVisualizedModel> WidgetLastMetadataInstanceVisualizedModels { get; set; }
    }
}
