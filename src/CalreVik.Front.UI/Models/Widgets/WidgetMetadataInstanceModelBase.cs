/*
 * Shared base for widget entries that show a metadata instance. Its InnerLoad narrows the general
 * loader of MetadataInstanceWithFieldAndTrackingViewModel to what widgets need by fixing three of
 * its arguments, and ActionTime is left for subclasses to fill.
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
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using Microsoft.AspNetCore.Http;
using System;


namespace CalreVik.Front.UI.Models.Widgets
{
	public class WidgetMetadataInstanceModelBase : MetadataInstanceWithFieldAndTrackingViewModel
	{
		public WidgetMetadataInstanceModelBase(IFieldValueEvaluator fieldValueEvaluator,
			IHttpContextAccessor httpContextAccessor) : base(fieldValueEvaluator, httpContextAccessor)
		{
		}

		/// <summary>
		/// Nullable, and assigned only by subclasses after loading; nothing in this class sets it.
		/// </summary>
		public DateTime? ActionTime { get; set; }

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
			
			// Passes null as the second argument, the instance's own domain id, and false as the
			// last flag, so widget callers never choose these values themselves.
			base.InnerLoad(metadataInstance,
				null,
				translationContext,
				userService,
				navigationRights,
				navigationContext,
				metadataInstanceService,
				metadataUrlProvider,
				updateWorkflowService,
				metadataInstanceHierarchyService,
				workflowEngine,
				valueListChoiceService,
				metadataInstance.GetDomainId(),
				false);
		}
	}
}
