/*
 * Builds three partial views for home page widgets: the current user's recently viewed metadata
 * instances, recent searches and recent exports. The first two actions walk the user's sessions
 * newest first and read each session's tracked actions newest first. They drop duplicates, stop
 * once eight entries are collected, then re-sort the kept entries by time. Before building
 * anything, both set up a field value evaluator and redirect URLs from the user's navigation
 * rights. The export action takes the five newest finished or failed exports and logs, rather than
 * propagates, any export whose model fails to load.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Statistic;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.Export;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Security.Services.Statistic;
using CalreVik.Front.UI.Controllers;
using CalreVik.Front.UI.Models.Widgets.LastSearch;
using CalreVik.Front.UI.Models.Widgets.LastVisualization;
using CalreVik.Front.UI.Models.Widgets.MyExports;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Controllers.Widgets
{

	/// <summary>
	/// Controller use to manage the widget in The home
	/// </summary>
	public class WidgetController : CalreVikControllerBase
	{
		/// <summary>
		/// Used only by the export action, to record exports whose widget model could not be
		/// loaded.
		/// </summary>
		private static readonly NLog.ILogger Logger =
			NLog.LogManager.GetCurrentClassLogger();

		private readonly ISessionManagementService _sessionManagementService;

		private readonly IActionTrackingManagementService _actionTrackingManagementService;

		private readonly IMetadataInstanceService _metadataInstanceService;

		private readonly IMetadataTypeService _metadataTypeService;

		private readonly ITagService _tagService;

		private readonly IMetadataUrlProvider _metadataUrlProvider;

		private readonly IUserService _userService;

		private readonly IContextManagementService _contextManagementService;

		private readonly UriGenerator _uriGenerator;

		private readonly IApplicationSettingService _applicationSettingService;

		private readonly IUpdateWorkflowService _updateWorkflowService;

		private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;

		private readonly IWorkflowEngine _workflowEngine;

		private readonly IExportFileService _exportFileService;

		private readonly IUITranslationProvider _uiTranslationProvider;

		private readonly ILicenceManagementService _licenceManagementService;

		private readonly IExportFilePathService _exportFilePathService;

		/// <summary>
		///     Constructor
		/// </summary>
		public WidgetController(
			ISessionManagementService sessionManagementService,
			IActionTrackingManagementService actionTrackingManagementService,
			IMetadataInstanceService metadataInstanceService,
			IMetadataUrlProvider metadataUrlProvider,
			IUserService userService,
			IContextManagementService contextManagementService,
			UriGenerator uriGenerator,
			IApplicationSettingService applicationSettingService,
			IUpdateWorkflowService updateWorkflowService,
			IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
			IWorkflowEngine workflowEngine,
			IExportFileService exportFileService,
			IUITranslationProvider uITranslationProvider,
			ILicenceManagementService licenceManagementService,
			IMetadataTypeService metadataTypeService,
			ITagService tagService,
			IExportFilePathService exportFilePathService
		)
		{
			// Only stores the injected services; the actions read all their dependencies from
			// these fields.
			_sessionManagementService = sessionManagementService;
			_actionTrackingManagementService = actionTrackingManagementService;
			_metadataInstanceService = metadataInstanceService;
			_metadataUrlProvider = metadataUrlProvider;
			_userService = userService;
			_contextManagementService = contextManagementService;
			_uriGenerator = uriGenerator;
			_applicationSettingService = applicationSettingService;
			_updateWorkflowService = updateWorkflowService;
			_metadataInstanceHierarchyService = metadataInstanceHierarchyService;
			_workflowEngine = workflowEngine;
			_exportFileService = exportFileService;
			_uiTranslationProvider = uITranslationProvider;
			_licenceManagementService = licenceManagementService;
			_metadataTypeService = metadataTypeService;
			_tagService = tagService;
			_exportFilePathService = exportFilePathService;
		}
		
		/// <summary>
		/// Load the last Metadata visualized partial
		/// </summary>
		/// <returns>The partial view of Last Metadata visualized</returns>
		[HttpPost]
		public IActionResult LoadWidgetLastMetadataVisualizedForUser()
		{
            var viewModel = new WidgetLastVisualizationModel();
            var metadataInstances = new List<WidgetLastMetadataInstanceVisualizedModel>();

			// Every widget is user-specific, so the action stops here when the current user id
			// can't be resolved instead of building an empty widget.
			var userId = NavigationContextManager.UserId.GetValueOrThrow("unable to resolve current user id");
            
			//To compute the Metadata instance url adapted to the current user
			var rights = ActiveUserRightsProvider.GetNavigationRights();
			// The evaluator is resolved per request and given the user's rights, and this one
			// instance is shared by every item model built below.
			var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
			fieldValueEvaluator.SetContext(MetadataConsultationModes.Automatic, new UserRights(rights), NavigationContextManager.User);

			//Load of the active user's sessions
			var listActiveSession = _sessionManagementService
				.GetAllSessionsForUserWithoutApi(userId)
				.OrderByDescending(s => s.CreationTime)
				.Select(s => s.Id.Value)
				.ToList();



			// Load of the actions of each session
			foreach (var idSession in listActiveSession)
			{
				// Keeps only actions that point at a metadata instance, newest first, so the first
				// match per instance is its latest visit in this session.
				var actionTrackings = _actionTrackingManagementService
					.GetActionTrackingForSession(idSession)
					.Where(at => at.MetadataInstanceId.HasValue)
					.OrderByDescending(at => at.CreationTime)
					.ToList();

				// Skips the database call for sessions with no qualifying actions.
				if (actionTrackings.Any())
				{
					// Loads every instance referenced by the session in one batch rather than one
					// query per action.
					var metadataInstancesDb = _metadataInstanceService.GetByIdsFromDataBase(actionTrackings.Select(m => m.MetadataInstanceId.Value).ToList(), true);

					foreach (var action in actionTrackings)
					{
						// An action whose instance was not returned yields null and is skipped.
						var metadataInstance = metadataInstancesDb.FirstOrDefault(m => m.Id == action.MetadataInstanceId);
						// Deduplicates across all sessions: an instance seen in a newer session or
						// a newer action is kept, and later sightings are ignored.
						if (metadataInstance != null && !metadataInstances.Any(mv => mv.Id == metadataInstance.Id))
						{

							// An empty URL drops the instance entirely, and dropped instances
							// don't count toward the limit of eight.
							var metadataUrl = _metadataUrlProvider.ComputeRedirectUrl(metadataInstance, rights, MetadataRedirectionModes.Automatic);
							if (!string.IsNullOrEmpty(metadataUrl))
							{
                                // Each item receives the shared evaluator, and Load fills it from
                                // the instance, the user's rights and the triggering action.
                                var viewModelItem = new WidgetLastMetadataInstanceVisualizedModel(fieldValueEvaluator);
                                viewModelItem.Load(
									metadataInstance,
									TranslationContext,
									_userService,
									rights,
									NavigationContextManager,
									_metadataInstanceService,
									_metadataUrlProvider,
									_updateWorkflowService,
									_metadataInstanceHierarchyService,
									_workflowEngine,
									action
								);
								// The URL computed from the user's rights above is the one the
								// widget links to.
								viewModelItem.RedirectUrl = metadataUrl;
								metadataInstances.Add(viewModelItem);
							}
						}

						//we only retain the last 8 visualizations
						if (metadataInstances.Count == 8) { break; }
					}
				}

				//we only retain the last 8 visualizations
				if (metadataInstances.Count == 8) { break; }
			}
			// Sessions are visited by creation time, so the collected order can differ from action
			// time; this sort fixes that. Example: if session A yields five items and session B
			// three, the loops stop at eight and the list is then ordered by ActionTime.
			viewModel.WidgetLastMetadataInstanceVisualizedModels = metadataInstances.OrderByDescending(m => m.ActionTime).ToList();
            return PartialView("~/Views/Widgets/LastVisualization/_WidgetLastMetadataInstanceVisualized.cshtml", viewModel);
        }

		/// <summary>
		/// Load the last searches performed partial
		/// </summary>
		/// <returns>The partial view of last searches performed</returns>
		[HttpPost]
		public IActionResult LoadWidgetLastSearchForUser()
		{

			//We load the context
			var contextSearch = _contextManagementService.GetContextByName("Search");
			// The AI search context is always fetched, even without the licence, because its id is
			// what marks an action as an AI search below.
			var contextAiSearch = _contextManagementService.GetContextByName("AiSearch");

			// Actions must belong to one of these context ids to be listed.
			var listContextSearch = new List<long> { contextSearch.Id.Value };

			// AI searches appear only when the AI search module is licensed; otherwise only
			// ordinary searches qualify.
			if (_licenceManagementService.IsModuleAvailable(LicenceModuleCode.AISEARCH))
			{
				listContextSearch.Add(contextAiSearch.Id.Value);
			}
			
			// Filled with at most eight searches by the session loop below.
			var viewModel = new WidgetLastSearchModel();
			var metadataInstances = new List<WidgetLastSearchPerformedModel>();

			// Uses the same user id check as the visualization widget.
			var userId = NavigationContextManager.UserId.GetValueOrThrow("unable to resolve current user id");

			//To compute the Metadata instance url adapted to the current user
			var rights = ActiveUserRightsProvider.GetNavigationRights();
			// Set up the same way as in the visualization action, using the user's rights and the
			// Automatic consultation mode.
			var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
			fieldValueEvaluator.SetContext(MetadataConsultationModes.Automatic, new UserRights(rights), NavigationContextManager.User);

			//Load of the active user's sessions
			var listActiveSession = _sessionManagementService
				.GetAllSessionsForUserWithoutApi(userId)
				.OrderByDescending(s => s.CreationTime)
				.Select(s => s.Id.Value)
				.ToList();

			// Load of the actions of each session
			foreach (var idSession in listActiveSession)
			{
				// Keeps actions in an allowed context that carry non-empty search text, newest
				// first.
				var actionTrackings = _actionTrackingManagementService
					.GetActionTrackingForSession(idSession)
					.Where(at => listContextSearch.Contains(at.ContextId.Value) && !string.IsNullOrEmpty(at.SearchContent))
					.OrderByDescending(at => at.CreationTime)
					.ToList();

				// Skips sessions with no qualifying search actions.
				if (actionTrackings.Any())
				{
					foreach (var action in actionTrackings)
					{
						// The context id alone decides whether an entry is shown as an AI search.
						var isAiSearchMode = action.ContextId == contextAiSearch.Id;
						// The duplicate key is text plus mode, so the same text searched both
						// normally and with AI yields two entries.
						if (!metadataInstances.Any(s => s.SearchText == action.SearchContent && s.IsAiSearch == isAiSearchMode))
						{
							// Builds a link that replays the search through
							// MetadataSearchByContent, passing the text, the AI flag, an empty
							// metadata name and paging turned on.
							var searchUrl = _uriGenerator.GetUriByAction(
								nameof(SearchController.MetadataSearchByContent),
								"SearchAction",
								new
								{
									metadataName = string.Empty,
									text = action.SearchContent,
									isAiSearch = isAiSearchMode,
									resultPaging = true
								}
							);

							// A search whose URL can't be generated is not listed.
							if (!string.IsNullOrEmpty(searchUrl))
							{
								// SearchDate keeps the action's creation time for the final sort.
								var viewModelItem = new WidgetLastSearchPerformedModel
								{
									SearchText = action.SearchContent,
									RedirectUrl = searchUrl,
									SearchDate = action.CreationTime,
									IsAiSearch = isAiSearchMode
								};
								// Because the break sits inside the duplicate check, only a newly
								// considered search can end the inner loop.
								metadataInstances.Add(viewModelItem);
							}

							//we only retain the last 8 searches
							if (metadataInstances.Count == 8) { break; }

						}
					}
				}

				//we only retain the last 8 searches
				if (metadataInstances.Count == 8) { break; }
			}
			// Orders the kept searches newest first regardless of which session they came from.
			viewModel.LatestSearchesPerformed = metadataInstances.OrderByDescending(s => s.SearchDate).ToList();
			return PartialView("~/Views/Widgets/LastSearch/_WidgetLastSearchPerformed.cshtml", viewModel);
		}

		/// <summary>
		/// Load the user's exports partial
		/// </summary>
		/// <returns>The partial view of the user's exports</returns>
		[HttpPost]
		public IActionResult LoadWidgetExportsForUser()
		{

			var viewModel = new WidgetMyExportsModel();

			// Exports are listed per user, so the action fails when no user id is available.
			var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");

			// Only exports in the Finish or Error state are shown, and at most the five newest of
			// them. Take defers the query until the loop enumerates it.
			var userExport = _exportFileService.GetByUserId(userId)
				.Where(e => e.ExportState == Framework.Export.ExportStateEnum.Finish || e.ExportState == Framework.Export.ExportStateEnum.Error)
				.OrderByDescending(e => e.CreationTime)
				.Take(5);

			var myExports = new List<WidgetMyExportPerformedModel>();

			foreach (var export in userExport)
			{
				// Each export is loaded on its own, so one bad export doesn't break the whole
				// widget. The widget can then show fewer than five entries.
				try
				{
					var widget = new WidgetMyExportPerformedModel();
					// Load uses the translation, metadata, tag and file path services to fill the
					// display model.
					widget.Load(export, _uiTranslationProvider, _metadataTypeService, _metadataInstanceService, _tagService, _exportFilePathService);
					myExports.Add(widget);	
				}
				catch(Exception ex)
				{
					// Only the export id and exception message are logged, and the export is left
					// out of the list.
					Logger.Error($"Error occurred while loading the export file - Id : {export.Id} - Message : {ex.Message}");
				}
			}

			// Holds only the exports that loaded without error, in newest-first order.
			viewModel.MyExports = myExports;

			// Returned as a partial view for the home page to insert into the widget.
			return PartialView("~/Views/Widgets/MyExports/_WidgetMyExportPerformed.cshtml", viewModel);
        }

	}
}
