/*
 * Builds one dashboard row for a task attached to a metadata instance, combining the instance's
 * inherited display data with the task's label and deadline. Load first runs InnerLoad for the
 * instance. It then takes the label from the task and converts its deadline to the user's time
 * zone. It keeps both the converted DateTime and a formatted string of it for the view.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using System;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardMetadataTasksViewModel : DashboardMetadataInstanceModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardMetadataTasksViewModel" /> class.
        /// </summary>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        public DashboardMetadataTasksViewModel(IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor)
            : base(fieldValueEvaluator, httpContextAccessor)
        {
        }

        public string TaskLabel { get; set; }
                
        /// <summary>
        /// Deadline already converted to the user's time zone, not the raw value stored on the
        /// task.
        /// </summary>
        public DateTime? DeadLine { get; set; }
        
        /// <summary>
        /// Display text derived from DeadLine during Load; setting DeadLine later doesn't refresh
        /// it.
        /// </summary>
        public string StringDeadLine { get; set; }

        public void Load(MetadataInstance metadataInstance,
            Task task, 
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
            this.InnerLoad(metadataInstance, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, valueListChoiceService);
            this.TaskLabel = task.GetLabel();
            this.DeadLine = DataTypeConversionManager.ConvertToTimeZoneUser(task.DeadLine);
            // Formats the converted value, so the shown text matches the user's time zone; this
            // uses DateTimeTools, while the base class's FormattedActionTime goes through
            // DataTypeConversionManager.
            this.StringDeadLine = DateTimeTools.FormatToLightDisplay(this.DeadLine);
        }
    }
}
