/*
 * Serves the technical administration page for the AI search feature and its JSON endpoints,
 * turning each service result or failure into view-model flags or user notifications. The admin
 * page gathers three independent statuses: field-value counts from a stored procedure, the Quartz
 * state of the schedule with alias "AiSearchIndexer", and whether the search index loads. The
 * synonym map endpoints list maps for a Kendo grid and delete maps by name, reporting one
 * notification per map. RunIndexer creates the index when it is absent, then runs that same
 * schedule immediately and reports the outcome as JSON notifications.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.DAL.AISearch;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.Framework.Consts;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.Front.UI.Areas.Technical.Models.AISearchManagement;
using Kendo.Mvc.UI;
using CalreVik.DAL.Model;
using Kendo.Mvc.Extensions;
using CalreVik.Framework.Helpers;
using Quartz;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement
{
	[Area("Technical")]
	[RequireAuthentication]
	[FeatureRequirement("Administration_Advanced")]
	public class AiSearchManagementController : CalreVikControllerBase
	{
		private readonly IAiSearchService _aiSearchService;
		private readonly ISchedulingExecutorService _schedulingExecutorService;
		private readonly IScheduleService _scheduleService;
		private readonly ISchedulerFactory _schedulerFactory;
		private readonly IStoredProcedureExecutionService _storedProcedureExecutionService;
		private readonly CalreVikContextProvider _contextProvider;

		/// <summary>
		/// These names must match the column names in the result of the field-value counter stored
		/// procedure; a column with another name is ignored and its count stays 0.
		/// </summary>
		private const string TotalFieldValuesColumnName = "TotalFieldValues";
		private const string IndexedFieldValuesColumnName = "IndexedFieldValues";

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		public AiSearchManagementController(IAiSearchService aiSearchService, ISchedulingExecutorService schedulingExecutorService, IScheduleService scheduleService, ISchedulerFactory schedulerFactory, IStoredProcedureExecutionService storedProcedureExecutionService, CalreVikContextProvider contextProvider)
		{
			_aiSearchService = aiSearchService;
			_schedulingExecutorService = schedulingExecutorService;
			_scheduleService = scheduleService;
			_schedulerFactory = schedulerFactory;
			_storedProcedureExecutionService = storedProcedureExecutionService;
			_contextProvider = contextProvider;
		}

		public IActionResult AiSearchAdministration()
		{
			var viewModel = new AiSearchAdministrationViewModel(ContextAccessor)
			{
				ActionLabel = "AiSearchAdministration",
				ControllerLabel = "AiSearchManagement",
				AreaLabel = "Technical",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				DisplayingTagsBelowSearchBar = false,
				DisplayingWelcomeMessage = false
			};

			// Each status block has its own try, so a failure in one leaves the others filled;
			// here the two counts keep the model's defaults.
			try
			{
				(viewModel.IndexedFieldValues, viewModel.TotalFieldValuesToIndex) = GetStatisticsOnIndexedFieldValues();
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "An error occured on loading statistics indexed field values statistics");
			}

			try
			{
				// Result blocks this synchronous action until the asynchronous scheduler lookup
				// completes.
				var quartzScheduler = _schedulerFactory.GetScheduler().Result;

				var schedules = _scheduleService.GetByAlias("AiSearchIndexer");
				var indexerSchedule = schedules.FirstOrDefault();

				// No schedule with this alias means there is nothing to check in Quartz, so the
				// page shows an indexer error straight away.
				if (indexerSchedule == null)
				{
					viewModel.IndexerError = true;
				}
				else
				{
					// The Quartz trigger is keyed by the schedule id as a string, while the
					// running check uses the alias; the error flag is set when no trigger is
					// planned.
					var triggerKey = new TriggerKey(indexerSchedule.Id.ToString());
					viewModel.IndexerError = !quartzScheduler.CheckIfJobIsPlannedInQuartz(triggerKey);
					viewModel.IndexerIsRunning = quartzScheduler.CheckIfJobIsRunningInQuartz("AiSearchIndexer");
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "An error occured during on checking Indexer job status");
				// A failure while asking Quartz is shown the same way as an unplanned job.
				viewModel.IndexerError = true;
			}

			// IndexIsInitialized becomes true only when GetSearchIndex returns without throwing;
			// otherwise it and IndexName keep their defaults and only a warning is logged.
			try
			{
				var currentIndex = _aiSearchService.GetSearchIndex();
				viewModel.IndexName = currentIndex.Name;
				viewModel.IndexIsInitialized = true;
			}
			catch (Exception ex)
			{
				Logger.Warn(ex, $"Error on loading AI Search index");
			}

			return View(viewModel);
		}

		/// <summary>
		/// Reads only the first row of the first table and picks each count by column name. For
		/// example, a row with TotalFieldValues = 120 and IndexedFieldValues = 80 yields (80, 120).
		/// An empty result throws on the row index, and a value that is not a boxed int throws on
		/// the cast; callers must catch these, as the admin page does.
		/// </summary>
		public (int indexedFieldValues, int totalFieldValuesToIndex) GetStatisticsOnIndexedFieldValues()
		{
			int indexedFieldValues = 0;
			int totalFieldValuesToIndex = 0;

			var execInfos = new StoredProcedureInformations
			{
				Schema = "metadata",
				StoredProcedure = StoredProcedureKeys.GetIndexedFieldValuesCounter,
				Timeout = 30,
				DbContext = _contextProvider.GetContextInstance<DAL.Model.CalreVik7Entities>()
			};

			var fields = _storedProcedureExecutionService.SimpleExecute(execInfos);

			var columns = fields[0].Columns;
			var rows = fields[0].Select();

			foreach (System.Data.DataColumn column in columns)
			{
				if (column.ColumnName == TotalFieldValuesColumnName)
				{
					totalFieldValuesToIndex = (int)rows[0].ItemArray[column.Ordinal];
				}

				if (column.ColumnName == IndexedFieldValuesColumnName)
				{
					indexedFieldValues = (int)rows[0].ItemArray[column.Ordinal];
				}
			}

			return (indexedFieldValues, totalFieldValuesToIndex);
		}

		public IActionResult GetAllSynonymsForGrid([DataSourceRequest] DataSourceRequest request)
		{
			var models = new List<SynonymsMapGridViewModel>();
			var synonymsMaps = _aiSearchService.GetAllSynonymsMap();
			foreach (var synonymMap in synonymsMaps)
			{
				var model = new SynonymsMapGridViewModel();
				model.Load(synonymMap);
				models.Add(model);
			}

			// Maps are sorted by name before ToDataSourceResult applies the grid's paging,
			// filtering and sorting from the request.
			return Json(models.OrderBy(lang => lang.Name).ToDataSourceResult(request));
		}

		[HttpPost]
		public IActionResult DeleteSynonymsMaps(List<string> synonymsMapsNames)
		{
			var notifications = new List<BLL.Notification.UserNotification>();
			// Each name gets its own try, so one failed lookup or deletion does not stop the rest;
			// every name yields exactly one success or error notification, and an empty list
			// returns an empty array.
			foreach (var synonymsMapName in synonymsMapsNames)
			{
				try
				{
					var synonmysMap = _aiSearchService.GetSynonymsMap(synonymsMapName);
					_aiSearchService.DeleteSynonymsMap(synonmysMap);

					var message = UITranslationProvider.GetLabelFormat("UITechnicalAiSearchAdministration", "synonymMapDeletionSuccessNotificationMessage", synonymsMapName);
					var notification = new BLL.Notification.UserNotification("success", message);
					notifications.Add(notification);
				}
				catch (Exception ex)
				{
					Logger.Warn(ex, $"Error on synonym map {synonymsMapName} deletion");
					var message = UITranslationProvider.GetLabelFormat("UITechnicalAiSearchAdministration", "synonymMapDeletionErrorNotificationMessage", synonymsMapName);
					var notification = new BLL.Notification.UserNotification("error", message);
					notifications.Add(notification);
				}
			}

			return Json(notifications);
		}

		public IActionResult RunIndexer()
		{
			var notifications = new List<BLL.Notification.UserNotification>();
			try
			{
				// First throws when no schedule has the alias; that lands in the general catch and
				// yields the generic error notification.
				var indexerSchedule = _scheduleService.GetByAlias("AiSearchIndexer").First();

				// The indexer's job skips a missing index: it is made first, as the Azure seeding
				// makes it (the synonym map its field names, then the index).
				if (!_aiSearchService.CheckSearchIndexExists())
				{
					_aiSearchService.SetSynonymsMap(" ", false);
					_aiSearchService.SetIndex();
				}

				// Id must be non-null here; a missing result from Run makes FirstOrDefault return
				// null and the status read throws, ending in the general catch. The run starts
				// now (the notification tells that the indexing is in progress).
				var result = _schedulingExecutorService.Run(indexerSchedule.Id!.Value.SingleItemAsList(), NavigationContextManager.UserId, forceImmediate: true).FirstOrDefault();
				// Any status other than RunSuccess gives the generic error notification, logged
				// without an exception.
				if (result.ResultStatus == SchedulingExecutorServiceResultEnum.RunSuccess)
				{
					var message = UITranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "runIndexerSuccessNotification");
					var notification = new BLL.Notification.UserNotification("success", message);
					notifications.Add(notification);
				}
				else
				{
					GenerateErrorNotificationForRunningIndexer(null, notifications);
				}
			}
			catch (Azure.RequestFailedException ex)
			{
				// An HTTP 409 Conflict from the Azure service is reported as an indexer that is
				// already running, as an info notification rather than an error.
				if (ex.Status == 409)
				{
					Logger.Warn(ex, "An error occured on launching AI Search Indexer");
					var message = UITranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "indexerAlreadyRunningNotification");
					var notification = new BLL.Notification.UserNotification("info", message);
					notifications.Add(notification);
				}
				else
				{
					GenerateErrorNotificationForRunningIndexer(ex, notifications);
				}
			}
			catch (Exception ex)
			{
				GenerateErrorNotificationForRunningIndexer(ex, notifications);
			}
			return Json(notifications);
		}

		/// <summary>
		/// Shared by every failure path of RunIndexer: logs a warning, with the exception when
		/// there is one, and appends a single error notification to the caller's list.
		/// </summary>
		private void GenerateErrorNotificationForRunningIndexer(Exception? e, List<BLL.Notification.UserNotification> notifications)
		{
			Logger.Warn(e, "An error occured on launching AI Search Indexer");
			var message = UITranslationProvider.GetLabel("UITechnicalAiSearchAdministration", "runIndexerErrorNotification");
			var notification = new BLL.Notification.UserNotification("error", message);
			notifications.Add(notification);
		}
	}
}
