using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.BusinessReport;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Statistic;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using CalreVik.Front.UI.Controllers.Abstraction;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI;
using CalreVik.Framework.Extensions;
using System.Diagnostics.CodeAnalysis;
using Kendo.Mvc.Extensions;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    #region Access

	/// <summary>
	/// The Controller of the Analysis Report Area <see cref="AnalysisReportController"/>
	/// </summary>
	[Area("ImpactAnalysis")]
    public class AnalysisReportController : FilterableResultsMetadataController
    {
		#region Fields

        /// <summary>
        /// The Metadata type menu service (<see cref="IMetadataTypeMenuService"/>)
        /// </summary>
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;

        /// <summary>
        /// The Menu service (<see cref="IMenuService"/>)
        /// </summary>
        private readonly IMenuService _menuService;

        /// <summary>
        /// The AnalysisReportMail service (<see cref="IAnalysisReportMailService"/>)
        /// </summary>
        private readonly IAnalysisReportMailService _analysisReportMailService;

        /// <summary>
        /// The translation context (<see cref="ITranslationContext"/>)
        /// </summary>
        private readonly ITranslationContext _translationContext;

        /// <summary>
        /// The State service (<see cref="IStateService"/>)
        /// </summary>
        private readonly IStateService _stateService;

        /// <summary>
        /// The Business report service (<see cref="IBusinessReportService"/>)
        /// </summary>
        private readonly IBusinessReportService _businessReportService;
        
        /// <summary>
        /// The Analysis report result service (<see cref="IAnalysisReportResultService"/>)
        /// </summary>
        private readonly IAnalysisReportResultService _analysisReportResultService;

        /// <summary>
        /// The Application settings helper service (<see cref="IApplicationSettingHelperService"/>).
        /// </summary>
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        /// <summary>
        /// The navigation url provider <see cref="IMetadataUrlProvider"/>.
        /// </summary>
        private readonly IMetadataUrlProvider _metadataUrlProvider;

        /// <summary>
        /// The context management service <see cref="IContextManagementService "/>.
        /// </summary>
        private readonly IContextManagementService _contextManagementService;

        /// <summary>
        /// The action tracking service <see cref="IActionTrackingManagementService"/>
        /// </summary>
        private readonly IActionTrackingManagementService _actionTrackingManagementService;

        /// <summary>
        /// The context service <see cref="IContextService"/>
        /// </summary>
        private readonly IContextService _contextService;

        /// <summary>
        /// The session service <see cref="ISessionService"/>
        /// </summary>
        private readonly ISessionService _sessionService;

        /// <summary>
        /// The metadata filter service <see cref="IMetadataFilterService"/>
        /// </summary>
        private readonly IMetadataFilterService _metadataFilterService;

		#endregion
		#region Constructor

		/// <summary>
		/// Constructor of <see cref="AnalysisReportController"/>
		/// </summary>
		/// <param name="metadataInstanceService">Metadata instance service</param>
		/// <param name="metadataTypeMenuService">Metadata type menu service</param>
		/// <param name="menuService">Menu service</param>
		/// <param name="fieldService">Field service</param>
		/// <param name="analysisReportMailService">Analysis Report Mail service</param>
		/// <param name="domainService">Domain service</param>
		/// <param name="metadataTypeService">MetadataType service</param>
		/// <param name="translationContext">Translation context service</param>
		/// <param name="stateService">State service</param>
		/// <param name="businessReportService">Business report service</param>
		/// <param name="analysisReportResultService">Analysis report result service</param>
		/// <param name="metadataTypePictureService">Metadata type picture service</param>
		/// <param name="applicationSettingHelperService">Application settings helper service</param>
		/// <param name="metadataCategoryService">Metadata category service</param>
		/// <param name="tagAssignmentService">Tag assignment service</param>
		/// <param name="tagService">Tag service</param>
		/// <param name="contextManagementService">Context management service</param>
		/// <param name="actionTrackingManagementService">Action tracking service</param>
		/// <param name="contextService">Context service</param>
		/// <param name="sessionService">Session management service</param>
		/// <param name="metadataUrlProvider">Metadata url provider <see cref="IMetadataUrlProvider"/></param>
		/// <param name="urlHelper">the Url helper <see cref="IUrlHelper"/></param>
		/// <param name="metadataFilterService">the metadata filter service <see cref="IMetadataFilterService"/></param>
		public AnalysisReportController(
            IMetadataInstanceService metadataInstanceService,
            IMetadataTypeMenuService metadataTypeMenuService,
            IMenuService menuService,
            IFieldService fieldService,
            IAnalysisReportMailService analysisReportMailService,
            IDomainService domainService,
            IMetadataTypeService metadataTypeService,
            ITranslationContext translationContext,
            IStateService stateService,
            IBusinessReportService businessReportService,
            IAnalysisReportResultService analysisReportResultService,
            IMetadataTypePictureService metadataTypePictureService,
            IApplicationSettingHelperService applicationSettingHelperService,
            IMetadataCategoryService metadataCategoryService,
            ITagAssignmentService tagAssignmentService,
            ITagService tagService,
            IContextManagementService contextManagementService,
            IActionTrackingManagementService actionTrackingManagementService,
            IContextService contextService,
            ISessionService sessionService,
            IMetadataUrlProvider metadataUrlProvider,
            IUrlHelper urlHelper,
            IMetadataFilterService metadataFilterService) :
            base(metadataTypeService, metadataCategoryService, tagService, tagAssignmentService, domainService, fieldService, metadataInstanceService, metadataTypePictureService,
            urlHelper,metadataFilterService)
        {
            this._metadataTypeMenuService = metadataTypeMenuService;
            this._menuService = menuService;
            this._analysisReportMailService = analysisReportMailService;
            this._translationContext = translationContext;
            this._stateService = stateService;
            this._businessReportService = businessReportService;
            this._analysisReportResultService = analysisReportResultService;
            this._applicationSettingHelperService = applicationSettingHelperService;
            this._contextManagementService = contextManagementService;
            this._actionTrackingManagementService = actionTrackingManagementService;
            this._contextService = contextService;
            this._sessionService = sessionService;
            _metadataUrlProvider = metadataUrlProvider;
            _metadataFilterService = metadataFilterService;
        }

        #endregion
        
        #region GetAnalysisReport

        #region Public

        /// <summary>
        /// View that handles the display of the analysis report of a metadata (<see cref="AnalysisReportViewModel"/>)
        /// </summary>
        /// <param name="id">The Id of the metadata instance</param>        
        /// <param name="breadcrumb">
        ///     The breadcrumb is either null or defined
        ///     <list type="bullet">
        ///		    <item>
        ///		    A null breadcrumb indicates that the metadata was not handled by the UI.
        ///		    It may be because the user arrived on the UI by a direct URL.
        ///		    Therefore, the menu key is computed from the type of the metadata selected.
        ///		    </item>
        ///		    <item>
        ///		    A not null breadcrumb indicates that the UI has handled the metadata.
        ///		    The breadcrumb will be the one coming from the UI.
        ///		    </item>
        ///	    </list>
        /// </param>
        /// <returns>The result of the action (<see cref="ViewResult"/>)</returns>
        [RequireAuthentication]
        public IActionResult GetAnalysisReport(long? id, string breadcrumb)
        {
            var analysisReportViewModel = new AnalysisReportViewModel(_translationContext, FieldService, MetadataTypeService, _stateService, DomainService)
            {
                AreaLabel = "ImpactAnalysis",
                ControllerLabel = "AnalysisReport",
                ActionLabel = "GetAnalysisReport",
                DisplayingHelp = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Analysis Report",
                MetadataIdActionTracking = id,
                DisplayingRightMenu = true,
                RightMenuContext = RightMenuContextMenu.ResultView
            };

            // id is required; a missing value throws through Value before any lookup.
            MetadataInstance metadataInstance = MetadataInstanceService.GetById(id.Value, true, true);

            var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights(false);
            
            analysisReportViewModel.MainLabel = metadataInstance.GetMainLabel();
            analysisReportViewModel.MetadataInstance = metadataInstance;
            analysisReportViewModel.Id = metadataInstance.Id;
            analysisReportViewModel.RedirectUrl =  _metadataUrlProvider.ComputeRedirectUrl(analysisReportViewModel.MetadataInstance
                , navigationRightsCache, MetadataRedirectionModes.PortalSheet);
            analysisReportViewModel.Breadcrumb = breadcrumb;

            // With no breadcrumb the page was reached directly, so the menu key is taken from the
            // menu linked to the metadata type; that type must have a menu row.
            if (string.IsNullOrEmpty(breadcrumb))
            {
                MetadataTypeMenu metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataInstance.MetadataTypeId.Value);
                analysisReportViewModel.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId).InternalName;
            }

            // Grouping by metadata type is the default the page opens with, and GetAnalysisReportResult
            // uses the same default.
            MetadataGroupingTypesEnum metadataGroupingTypesEnum = MetadataGroupingTypesEnum.MetadataType;
            analysisReportViewModel.AnalysisReportResultViewModel.GroupByFilterOptions = BuildGroupByFilterOptions();
            analysisReportViewModel.AnalysisReportResultViewModel.GroupByFilterEnumId = (int)metadataGroupingTypesEnum;
            return View("AnalysisReport", analysisReportViewModel);
        }
        #endregion
        #endregion

        #region GetAnalysisReportResult

        /// <summary>
        /// View that handles the display of the analysis report result of a metadata (<see cref="ElementResultViewModel"/>)
        /// </summary>
        /// <param name="id">The Id of the metadata instance</param>   
        /// <param name="menuKey">The menu key</param>   
        /// <param name="redirectUrl">the redirect url</param>   
        /// <param name="forceRefresh">is the refresh for forced for analysis</param>   
        /// <returns>The result of the action (<see cref="PartialViewResult"/>)</returns>
        public IActionResult GetAnalysisReportResult(long? id, string menuKey, string redirectUrl, bool forceRefresh = false)
        {
            var resultView = new ElementResultViewModel { IsNewReport = true };

            MetadataInstance metadataInstance = MetadataInstanceService.GetById(id.Value, true, true);
            resultView.InitialMetadataInstanceMainLabel = metadataInstance.GetMainLabel();
            resultView.InitialMetadataInstance = metadataInstance;
            resultView.InitialMetadataInstanceId = metadataInstance.Id.Value;
            resultView.RedirectUrl = redirectUrl;
            
            AnalysisReportResult analysisReportResult = null;
            if (!forceRefresh)
            {
				// With forceRefresh the cached row is never read, so the branch below always
				// generates a new report and mails it; the stale cached row, if any, is not
				// deleted on this path.
				analysisReportResult = _analysisReportResultService.GetByMetadataId(id.Value);
			}

			List<MetadataCardViewModel> analysisReports;
            if (analysisReportResult != null)
            {
                // A cached report is reused only if created within the last seven days and not
                // later than now; a creation time in the future also counts as invalid, so the row
                // is deleted and the report rebuilt and mailed.
                if (analysisReportResult.CreationTime > DateTime.Now.AddDays(-7) && analysisReportResult.CreationTime <= DateTime.Now)
                {
                    resultView.CreationTimeAnalysisReport = DataTypeConversionManager.ConvertToTimeZoneUser(analysisReportResult.CreationTime);
                    analysisReports = JsonTools.Deserialize<List<MetadataCardViewModel>>(analysisReportResult.Result);
                }
                else
                {
                    // The outdated row is removed physically before generating, so only one stored
                    // result per metadata is left for GetByMetadataId to return next time.
                    _analysisReportResultService.DeletePhysical(analysisReportResult);
                    analysisReportResult = _businessReportService.GenerateReport(id.Value, this.NavigationContextManager.UserId);
                    analysisReports = JsonTools.Deserialize<List<MetadataCardViewModel>>(analysisReportResult.Result);
                    _analysisReportMailService.SendMailAfterReport(analysisReportResult);
                }
            }
            else
            {
                analysisReportResult = _businessReportService.GenerateReport(id.Value, this.NavigationContextManager.UserId);
                analysisReports = JsonTools.Deserialize<List<MetadataCardViewModel>>(analysisReportResult.Result);
                _analysisReportMailService.SendMailAfterReport(analysisReportResult);
			}

			List<long> selectedRoleIds = this.NavigationContextManager.SelectedRoleIds.ToList();

			INavigationRightsCache navigationRights = this.ActiveUserRightsProvider.GetNavigationRights(false);
			// Only rights rows for the roles currently selected in the navigation context count; a
			// rights row without a RoleId throws here rather than being skipped.
			IEnumerable<DomainRoleMetadataRights> userDomainsRoles = navigationRights.AllUserDomainRoleMetadataRights
				.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow()));

			// A report entry is kept only when one selected role grants both its metadata type and
			// its domain together; matching the type under one role and the domain under another
			// is not enough.
			List<MetadataCardViewModel> analysisReportGrants = analysisReports
				.Where(r => userDomainsRoles.Any(drmr => drmr.MetadataTypeId == r.MetadataTypeId && drmr.DomainId == r.DomainId))
				.ToList();

            int thresholdSearchResult = _applicationSettingHelperService.GetDefaultThresholdSearchResult();
            var resultsToBeReturned = analysisReportGrants;
            var idsRelationFoundForThreshold = new List<long>();
            // Above the configured threshold only a subset is displayed, and the type ids of that
            // subset are passed to the type filter; at or below it the id list stays empty and
            // every granted entry is shown.
            if (analysisReportGrants.Count > thresholdSearchResult)
            {
                resultsToBeReturned = DefineResultsToDisplayForThreshold(resultView, analysisReportGrants, thresholdSearchResult);
                idsRelationFoundForThreshold = resultsToBeReturned.Select(rd => rd.MetadataTypeId).ToList();
            }
            else
            {
                // TotalResultDisplayedCount is set here only; in the other branch it is left to
                // DefineResultsToDisplayForThreshold, and the "all results" tab below depends on
                // it.
                resultView.TotalResultDisplayedCount = analysisReportGrants.Count;
            }

            // The full granted list, not the thresholded subset, goes into session, so later
            // filtering and tab loading work on every result the user may see.
            ContextAccessor.SetElementInSession(SessionKeys.AnalysisReportResult, analysisReportGrants);
            List<long> metaDataTypeIds = analysisReportGrants.Select(r => r.MetadataTypeId).Distinct().ToList();
            List<MetadataType> metadataTypes = MetadataTypeService.GetByIds(metaDataTypeIds);
            resultView.MetadataTypesFilter = BuildMetadataTypeFilter(metadataTypes, idsRelationFoundForThreshold);
            // Tags are built from the granted entries only; MetadataId must be set on every entry
            // or Value throws.
            resultView.TagsFilter = BuildTagsFilter(analysisReportGrants.Select(r => r.MetadataId.Value).Distinct().ToList());

            MetadataGroupingTypesEnum metadataGroupingTypesEnum = MetadataGroupingTypesEnum.MetadataType;
            resultView.GroupByFilterOptions = BuildGroupByFilterOptions();
            resultView.GroupByFilterEnumId = (int)metadataGroupingTypesEnum;
            // The first display is always grouped by metadata type, matching the default grouping sent to
            // the page.
            var glm = PrepareSort(resultsToBeReturned, metadataGroupingTypesEnum);
            resultView.GroupsOfMetadatas = glm.Select(glm => glm.Key).ToList();

            // The "all results" tab is added first only when every displayed result fits within
            // the threshold; for example a threshold of 500 with 320 displayed adds it, with 600
            // it does not.
            if (thresholdSearchResult >= resultView.TotalResultDisplayedCount)
            {
				string searchAllResultsLabel = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
				resultView.GroupsOfMetadatas.Insert(0, searchAllResultsLabel);
            }

            resultView.MenuKey = menuKey;
            // TotalResultCount is the granted count before thresholding, while
            // TotalResultDisplayedCount is what the list actually shows.
            resultView.TotalResultCount = analysisReportGrants.Count;
            resultView.ResultView = ResultViewEnum.AnalysisReport;
            resultView.ReloadFilters = true;

            // Only an explicit refresh is tracked; plain loads that reuse or build the report are
            // not.
            if (forceRefresh)
            {
                SaveActionTracking(resultView.InitialMetadataInstanceId);
            }

            // Per-tab lists cached from an earlier report are dropped so tabs are rebuilt from the
            // new session result.
            ClearTabsContentSession(SessionKeys.AnalysisReportResultForTab);

			return PartialView(@"~/Views/Result/_ElementResultView.cshtml", resultView);
        }

        /// <summary>
        /// Records a forced refresh against the "Analysis Report" context; missing context or a
        /// failed save is only logged and never stops the response.
        /// </summary>
        private void SaveActionTracking(long metadataId)
        {
            Context context = _contextManagementService.GetContextByName("Analysis Report");
            if (context == null)
            {
                Logger.Error("Loading impact analysis not tracked cause the context is not defined - InternalName : Analysis Report");
                return;
            }

            var actionTracking = new ActionTracking(this.MetadataInstanceService, _sessionService, _contextService)
            {
                ContextId = context.Id,
                SessionId = this.NavigationContextManager.CurrentSessionUserId,
                MetadataInstanceId = metadataId,
                UrlAction = string.Format("{0}?forceRefresh=true", this.Request.GetEncodedUrl())
            };
            ActionTrackingResult result = _actionTrackingManagementService.Save(actionTracking); 
            if (result.IsSuccess)
            {
                Logger.Debug($"Refresh analysis report tracked successfully");
            }
            else
            {
                Logger.Error($"An error occurred while tracking the refresh analysis report");
            }
        }
        #endregion

        #region GetFilteredAnalysisReportResult

        /// <summary>
        /// The Get filtered analysis report result <see cref="IActionResult"/>
        /// </summary>
        /// <param name="postedData">The posted datas <see cref="FilterResultViewModel"/></param>
        [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
        public IActionResult GetFilteredAnalysisReportResult([FromBody] FilterResultViewModel postedData)
        {
            var resultViewmodel = new ElementResultViewModel();

            MetadataInstance initialiMetadataInstance = MetadataInstanceService.GetById(postedData.InitialMetadataInstanceId, true, true);

            resultViewmodel.InitialMetadataInstanceMainLabel = initialiMetadataInstance.GetMainLabel();
            resultViewmodel.InitialMetadataInstance = initialiMetadataInstance;
            resultViewmodel.InitialMetadataInstanceId = postedData.InitialMetadataInstanceId;
            resultViewmodel.CreationTimeAnalysisReport = postedData.CreationTimeAnalysisReport;
            resultViewmodel.RedirectUrl = postedData.RedirectUrl;

             MetadataFilterParameter metadataFilterParameter = _metadataFilterService.GenerateMetadataFilterParameter(postedData.TagsFilter.ToList(), postedData.DomainsFilter.ToList(),
                postedData.MetadataTypesFilter.ToList());
            
            // Filtering reads the granted list stored in session by GetAnalysisReportResult, so
            // this call only works after that action has run in the same session.
            List<MetadataCardViewModel> filteredResults = ApplyFilterOnResults(SessionKeys.AnalysisReportResult, 
                metadataFilterParameter, ref resultViewmodel);
            resultViewmodel.GroupByFilterOptions = BuildGroupByFilterOptions();
            // GroupByFilterEnumId must be set; Value throws before the guarded read on the next
            // line gets to report it.
            var glm = PrepareSort(filteredResults, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
            resultViewmodel.GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");
            resultViewmodel.GroupsOfMetadatas = glm.Select(glm => glm.Key).ToList();

            int thresholdSearchResult = _applicationSettingHelperService.GetDefaultThresholdSearchResult();

            if (thresholdSearchResult >= resultViewmodel.TotalResultDisplayedCount)
            {
				string searchAllResultsLabel = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
				resultViewmodel.GroupsOfMetadatas.Insert(0, searchAllResultsLabel);
            }

            resultViewmodel.MenuKey = postedData.MenuKey;
            resultViewmodel.ResultView = ResultViewEnum.AnalysisReport;

            // The tab caches are keyed by header, so any filter change must clear them or tabs
            // would show results from the previous filter.
            ClearTabsContentSession(SessionKeys.AnalysisReportResultForTab);

            return PartialView(@"~/Views/Result/_ElementResultView.cshtml", resultViewmodel);
        }
        #endregion

        #region GetRightsFilters

        /// <summary>
        /// The Get rights filters result<see cref="IActionResult"/> filter must be HttpPost
        /// </summary>
        /// <param name="postedData">The posted datas <see cref="ElementResultViewModel "/></param>
        [HttpPost]
        [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
        [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            postedData.GroupByFilterOptions = BuildGroupByFilterOptions();
            // The value is assigned to itself and has no effect.
            postedData.CreationTimeAnalysisReport = postedData.CreationTimeAnalysisReport;
            postedData.ResultView = ResultViewEnum.AnalysisReport;
            return PartialView(@"~/Views/Result/_FilterResultView.cshtml", postedData);
        }
        #endregion

        #region LoadContentForTab

        /// <summary>
        /// The load content for tab result<see cref="IActionResult"/> filter must be HttpPost
        /// </summary>
        /// <param name="postedData">The posted datas <see cref="ElementResultTabItemViewModel "/></param>
        [HttpPost]		
        [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
        public IActionResult LoadContentForTab([FromBody] ElementResultTabItemViewModel postedData)
        {
            return PartialView(@"~/Views/Result/_ListViewElementResultView.cshtml", postedData);
        }

		/// <summary>
		/// Serves one tab page by page: the first request builds the tab list and stores it in
		/// session under the tab header, and later requests page through that stored list.
		/// </summary>
		public IActionResult LoadContentForTabEndLessScrolling([DataSourceRequest] DataSourceRequest request, ElementResultTabItemViewModel postedData)
		{
			try
			{
				// The key includes the header, so each tab has its own cached list until
				// ClearTabsContentSession is called.
				string sessionKey = SessionKeys.AnalysisReportResultForTab + postedData.Header;
				List<RelatedMetadataFullTextViewModel> metadataViewModels = new List<RelatedMetadataFullTextViewModel>();
				if (ContextAccessor.KeyExistsInSession(sessionKey))
				{
					metadataViewModels = ContextAccessor.GetElementInSession<List<RelatedMetadataFullTextViewModel>>(sessionKey);
				}
				else
				{
					var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights(false);
					IFieldValueEvaluator fieldValueEvaluator = GetService<IFieldValueEvaluator>();
					fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(navigationRightsCache), NavigationContextManager.User);

					List<MetadataCardViewModel> analysisReportResults = ContextAccessor
						.GetElementInSession<List<MetadataCardViewModel>>(SessionKeys.AnalysisReportResult);

					var metadataFilterParameter = _metadataFilterService.GenerateMetadataFilterParameter(postedData.TagIds,
							postedData.DomainIds, postedData.MetadataTypeIds);
					var filteredResults = ApplyFilterOnMetadataCardViewResults(analysisReportResults, metadataFilterParameter);

					List<MetadataCardViewModel> results = new List<MetadataCardViewModel>();
					// The "all results" tab takes every filtered entry sorted by label; other tabs
					// take only the group whose key equals the header.
					if (postedData.IsForAll)
					{
						results = filteredResults.OrderBy(c => c.Label).ToList();
					}
					else
					{
						var glm = PrepareSort(filteredResults, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
						// If no group matches the header, FirstOrDefault returns null and ToList
						// throws, which ends in the error view below.
						results = glm.FirstOrDefault(g => g.Key == postedData.Header).ToList();
					}
					
					BuildBlockMetadataForTab(ref postedData, results, fieldValueEvaluator);

					// The list is cached only when a block was built; otherwise an empty list is
					// returned and the next request builds it again.
					if (postedData.MetadataBlock != null)
					{
						// Exact matches come first; this order is kept for every page because the
						// sorted list is what gets cached.
						metadataViewModels = postedData.MetadataBlock.MetadataList.OrderByDescending(m => m.IsExactMatch).ToList();
						ContextAccessor.SetElementInSession(sessionKey, metadataViewModels);
					}
				}

				return Json(metadataViewModels.ToDataSourceResult(request));
			}
			catch (Exception ex)
			{
				Logger.Warn($"Error full text search : {ex.Message}");
				// A timeout is detected only by the word "timeout" in the exception message,
				// case-insensitive; every other failure shows the generic error view.
				if (ex.Message.ToLower().Contains("timeout"))
				{
					return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
				}
				else
				{
					return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
				}
			}
		}
        #endregion
        #region Logger

        /// <summary>
        /// The NLog Logger <see cref="NLog.ILogger"/>
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
		#endregion
    }

	#endregion
}
