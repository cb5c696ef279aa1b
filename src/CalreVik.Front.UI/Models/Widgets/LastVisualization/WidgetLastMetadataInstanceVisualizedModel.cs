/*
 * One entry of the last visualized metadata widget. Load hands the instance and all the services
 * to the widget base loader, which passes them on to the shared metadata instance loader, then
 * sets the action time from the tracked action.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using Microsoft.AspNetCore.Http;


namespace CalreVik.Front.UI.Models.Widgets.LastVisualization
{
	public class WidgetLastMetadataInstanceVisualizedModel : WidgetMetadataInstanceModelBase
	{
		public WidgetLastMetadataInstanceVisualizedModel(IFieldValueEvaluator fieldValueEvaluator,
			IHttpContextAccessor httpContextAccessor) : base(fieldValueEvaluator, httpContextAccessor)
		{
		}

		public void Load(MetadataInstance metadataInstance,
			ITranslationContext translationContext,
			IUserService userService,
			INavigationRightsCache navigationRights,
			INavigationContextManager navigationContext,
			IMetadataInstanceService metadataInstanceService,
			IMetadataUrlProvider metadataUrlProvider,
			IUpdateWorkflowService updateWorkflowService,
			IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
			IWorkflowEngine workflowEngine,
			IValueListChoiceService valueListChoiceService,
			ActionTracking actionTracking)
		{
			// The widget base fixes the remaining arguments of the shared loader, so this caller
			// only forwards the instance and services.
			base.InnerLoad(metadataInstance,
				translationContext,
				userService,
				navigationRights,
				navigationContext,
				metadataInstanceService,
				metadataUrlProvider,
				updateWorkflowService,
				metadataInstanceHierarchyService,
				workflowEngine,
				valueListChoiceService);


			// The time shown is when the tracked action was created, not a value stored on the
			// instance, converted to the user's time zone; it is set after the base load.
			ActionTime = DataTypeConversionManager.ConvertToTimeZoneUser(actionTracking.CreationTime);


		}
	}
}
