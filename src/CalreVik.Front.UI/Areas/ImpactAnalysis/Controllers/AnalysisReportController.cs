/*
 * Builds and serves the analysis report for one metadata instance. GetAnalysisReport renders the
 * page shell with grouping options. GetAnalysisReportResult then reuses a stored report or
 * generates a new one, keeps the rows the user's selected roles may see, fills in missing labels,
 * and stores that list in session under AnalysisReportResult. The filtering, grouping and
 * endless-scroll tab actions pass that session key to the base class filter helpers, so they
 * depend on the result action having run earlier in the same session. Each tab's rows are cached
 * in session under AnalysisReportResultForTab plus the tab header, and ClearTabsContentSession is
 * called with that prefix whenever the result list is rebuilt or refiltered.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.BusinessReport;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.LinkLists;
using CalreVik.BLL.Services.MetaSearch.Filters;
using CalreVik.BLL.Services.Metadatas;
using CalreVik.BLL.Services.Metadatas.Grouping.GroupingResult;
using CalreVik.BLL.Services.Metadatas.Grouping.Parameters;
using CalreVik.BLL.Services.Metadatas.SummaryX;
using CalreVik.BLL.Services.Metadatas.SummaryX.Parameters;
using CalreVik.BLL.Services.Search.FullText;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.BLL.Session;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.FieldValues;
using NLog;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.MVC.RightManagement.AttributeFilters;
using CalreVik.Front.BLL.Enums.Actions;
using CalreVik.Front.UI.Controllers.Abstraction;
using CalreVik.Front.BLL.MVC.Domains;
using CalreVik.Front.BLL.Enums.Abstractions;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using Microsoft.AspNetCore.Http.Extensions;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    [Area("ImpactAnalysis")]
    public class AnalysisReportController : FilterableResultsMetadataController
    {
        private readonly IAnalysisReportMailService _analysisReportMailService;
        private readonly IBusinessReportService _businessReportService;
        private readonly IAnalysisReportResultService _analysisReportResultService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        public AnalysisReportController(IAnalysisReportMailService analysisReportMailService, IBusinessReportService businessReportService, IAnalysisReportResultService analysisReportResultService, IApplicationSettingHelperService applicationSettingHelperService, IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator)
        {
            _analysisReportMailService = analysisReportMailService;
            _businessReportService = businessReportService;
            _analysisReportResultService=analysisReportResultService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        /// <summary>
        /// Fills the page model only; the rows themselves are fetched later through
        /// GetAnalysisReportResult.
        /// </summary>
        [RequireAuthentication]
        public IActionResult GetAnalysisReport(long? id, string breadcrumb)
        {
            AnalysisReportViewModel viewModel = new(TranslationContext, FieldService, MetadataTypeService, StateService, DomainService, ContextAccessor)
            {
                AreaLabel = "ImpactAnalysis",
                ControllerLabel = "AnalysisReport",
                ActionLabel = "GetAnalysisReport",
                DisplayingHelp = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Analysis Report",
                MetadataIdActionTracking = id,
                DisplayingRightMenu = true,
                DisplayingTopBar = true,
                RightMenuContext = RightMenuContextMenu.Applications
            };
            // A null id throws InvalidOperationException from Value; the ! operator only silences
            // the nullable warning.
            var metadata = MetadataInstanceService.GetById(id!.Value, true, true);
            var navigationRight = ActiveUserRightsProvider.GetNavigationRights();            
            viewModel.MainLabel = metadata.GetMainLabel();
            viewModel.MetadataInstance = metadata;
            viewModel.Id = metadata.Id;
            viewModel.RedirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadata, navigationRight);
            viewModel.Breadcrumb = breadcrumb;
            // With no breadcrumb, the menu key becomes the internal name of the menu linked to the
            // instance's metadata type, which requires that type to have a menu entry.
            if (string.IsNullOrEmpty(breadcrumb))
            {
                var metadataTypeMenu = MetadataTypeMenuService.GetByMetadataTypeId(metadata.MetadataTypeId!.Value);
                viewModel.MenuKey = MenuService.GetById(metadataTypeMenu.MenuId, false, false).InternalName;
            }
            // The page opens grouped by metadata type; the view model holds the enum as an int so
            // the view can preselect it.
            var groupByParam = MetadataGroupingTypesEnum.MetadataType;


            viewModel.AnalysisReportResultViewModel.GroupByFilterOptions = BuildGroupByFilterOptions();
            viewModel.AnalysisReportResultViewModel.GroupByFilterEnumId = (int)groupByParam;

            return View("AnalysisReport", viewModel);
        }

        /// <summary>
        /// With forceRefresh false, a stored report less than seven days old is reused; otherwise a
        /// new report is generated, mailed, and becomes the base for the session list.
        /// </summary>
        public IActionResult GetAnalysisReportResult(long? id, string menuKey, string redirectUrl, bool forceRefresh = false)
        {
            ElementResultViewModel viewModel = new(ContextAccessor);
            viewModel.IsNewReport = true;
            MetadataInstance metadata;
            metadata = MetadataInstanceService.GetById(id!.Value, true, true);

            viewModel.InitialMetadataInstanceMainLabel = metadata.GetMainLabel();

            viewModel.InitialMetadataInstance = metadata;
            viewModel.InitialMetadataInstanceId = metadata.Id!.Value;
            List<FilterableMetadataResult> results;

            AnalysisReportResult assesmentReportResult = null;
            // A forced refresh skips the lookup, so the null check below always leads to
            // generation.
            if (!forceRefresh)
            {
                assesmentReportResult = _analysisReportResultService.GetByMetadataId(id!.Value);
            }

            // A stored report is reused only if it was created within the last seven days and not
            // in the future. With now at noon on day 10, a report from noon on day 4 is reused
            // because noon on day 3 is earlier. A report from day 2, or one stamped later than
            // now, is regenerated.
            if (assesmentReportResult is not null && (DateTime.Now.AddDays(-7) < assesmentReportResult.CreationTime) && (assesmentReportResult.CreationTime <= DateTime.Now))
            {
                // The creation time is set only for reused reports and is converted to the user's
                // time zone for display.
                viewModel.CreationTimeAnalysisReport = DataTypeConversionManager.ConvertToTimeZoneUser(assesmentReportResult.CreationTime);
                results = JsonTools.Deserialize<List<FilterableMetadataResult>>(assesmentReportResult.Result);
            } else 
            { 
                // A stale or future-dated stored report is deleted for good before the replacement
                // is generated.
                if (assesmentReportResult is not null)
                {
                    _analysisReportResultService.DeletePhysical(assesmentReportResult);
                }
                // The report is generated for the current user, and a mail is sent after each new
                // generation; reused reports send nothing.
                AnalysisReportResult report = _businessReportService!.GenerateReport(id!.Value, NavigationContextManager.UserId);
                results = JsonTools.Deserialize<List<FilterableMetadataResult>>(report.Result);

                _analysisReportMailService.SendMailAfterReport(report);
                
            }

            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

            INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            // Only rights tied to the roles the user has selected count; rights from other roles
            // are ignored.
            IEnumerable<DomainRoleMetadataRights> userDomainsRoles = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => (selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow())));

            // A row is kept only if some selected-role right matches both its metadata type and
            // its domain. A row of type 5 in domain 2 survives only if one right has type 5 and
            // domain 2 together; separate matches on each do not count.
            List<FilterableMetadataResult> resultsCopy = results.Where(r => userDomainsRoles.Any(drmr => drmr.MetadataTypeId == r.MetadataTypeId && drmr.DomainId == r.DomainId)).ToList();

            List<FilterableMetadataResult> resultsWithoutLabel = resultsCopy.Where(r => string.IsNullOrEmpty(r.MainLabel)).ToList();
            if (resultsWithoutLabel.Count > 0)
            {
                // Rows with no main label are filled from one batched database read instead of one
                // query per row.
                List<long> missingIds = resultsWithoutLabel.Select(r => r.MetadataId).ToList();
                List<MetadataInstance> metadataInstances = MetadataInstanceService.GetByIdsFromDataBase(missingIds, true);
                resultsCopy.ForEach(r =>
                {
                    if (string.IsNullOrEmpty(r.MainLabel))
                    {
                        // If the batch did not return a row's instance, FirstOrDefault passes null
                        // to LoadBasicProperties.
                        r.LoadBasicProperties(metadataInstances.FirstOrDefault(mi => mi.Id == r.MetadataId));
                    }
                });
            }
          
            // The later filter and tab actions use this role-filtered, labelled list through its
            // session key.
            ContextAccessor.SetElementInSession(SessionKeys.AnalysisReportResult, resultsCopy);

            LoadModelFormResult(resultsCopy, ref viewModel);

            viewModel.MenuKey = menuKey;
            // The total counts rows after the role filter, not the raw report size.
            viewModel.TotalResultCount = resultsCopy.Count;
            viewModel.ResultView = ResultViewEnum.Split;
            viewModel.ReloadFilters = true;
            // Action tracking is recorded only when the user forced a refresh, not when a stored
            // report is reused.
            if(forceRefresh)
                SaveActionTracking(viewModel.InitialMetadataInstanceId);

            // Cached tab contents are cleared so that tabs rebuild from the new list instead of
            // showing rows from an earlier report.
            ClearTabsContentSession(SessionKeys.AnalysisReportResultForTab);

            return PartialView("~/Views/Result/_ElementResultView.cshtml", viewModel);
        }

        /// <summary>
        /// Records the current encoded request URL with forceRefresh=true appended, so replaying
        /// the tracked action regenerates the report. It throws if the session user id cannot be
        /// resolved.
        /// </summary>
        private void SaveActionTracking(long metadataId)
        {
            string url = string.Format("{0}?forceRefresh=true", Request.GetEncodedUrl());
            AddTrackingAction(NavigationContextManager.CurrentSessionUserId.GetValueOrThrow("Unable to resolve current session id of user"), "Analysis Report", url, metadataId);
        }

        /// <summary>
        /// Applies the posted tag, domain and metadata type filters to the session list and groups
        /// the result; each group key becomes a tab header.
        /// </summary>
        public IActionResult GetFilteredAnalysisReportResult([FromBody] FilterResultViewModel postedData)
        {
            ElementResultViewModel viewModel = new(ContextAccessor);

            MetadataInstance metadata = MetadataInstanceService.GetById(postedData.InitialMetadataInstanceId, true, true);

            viewModel.InitialMetadataInstanceMainLabel = metadata.GetMainLabel();
            viewModel.InitialMetadataInstance = metadata;
            viewModel.InitialMetadataInstanceId = postedData.InitialMetadataInstanceId;
            
            // The creation time is taken from the post rather than re-read, so the date shown
            // stays that of the report in session.
            viewModel.CreationTimeAnalysisReport = postedData.CreationTimeAnalysisReport;

            MetadataFilterParameter filterParameter = MetadataFilterService.GenerateMetadataFilterParameter(postedData.TagsFilter.ToList(), postedData.DomainsFilter.ToList(), postedData.MetadataTypesFilter.ToList());

            List<FilterableMetadataResult> filter = ApplyFilterOnResultsAndUpdateModel(SessionKeys.AnalysisReportResult, filterParameter, ref viewModel);

            viewModel.GroupByFilterOptions = BuildGroupByFilterOptions();

            IOrderedEnumerable<IGrouping<string, FilterableMetadataResult>> groupList = PrepareSort(filter, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
            viewModel.GroupByFilterEnumId = (int)(postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters"));
            viewModel.GroupsOfMetadatas = groupList.Select(glm => glm.Key).ToList();

            var defaultThresholdSearchResult = _applicationSettingHelperService.GetDefaultThresholdSearchResult();

            // The "all results" entry is added in front of the groups only when the displayed
            // count is at or below the configured threshold. With a threshold of 500, 320
            // displayed rows add it and 800 do not.
            if (defaultThresholdSearchResult >= viewModel.TotalResultDisplayedCount)
            {
                var allResults = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
                viewModel.GroupsOfMetadatas.Insert(0, allResults);
            }

            viewModel.MenuKey = postedData.MenuKey;
            viewModel.ResultView = ResultViewEnum.Split;

            ClearTabsContentSession(SessionKeys.AnalysisReportResultForTab);
            
            return PartialView("~/Views/Result/_ElementResultView.cshtml", viewModel);
        }

        /// <summary>
        /// Delegates to the base rights-filter handling in split view.
        /// </summary>
        [HttpPost]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            postedData.CreationTimeAnalysisReport = postedData.CreationTimeAnalysisReport;

            return base.GetRightsFiltersBase(postedData, ResultViewEnum.Split);
        }

        /// <summary>
        /// Renders the posted tab model as is, with no server lookup; its rows arrive through the
        /// endless-scroll action.
        /// </summary>
        [HttpPost]
        public IActionResult LoadContentForTab([FromBody] ElementResultTabItemViewModel postedData)
        {
            return PartialView("~/Views/Result/_ListViewElementResultView.cshtml", postedData);
        }

        /// <summary>
        /// Serves one tab's rows page by page to the grid. The first call for a header builds the
        /// rows from the session list and caches them under that header, and later pages read that
        /// cache. Any exception returns an error partial instead of JSON.
        /// </summary>
        public IActionResult LoadContentForTabEndLessScrolling([DataSourceRequest] DataSourceRequest request, ElementResultTabItemViewModel postedData)
        {
            try
            {
                var session = SessionKeys.AnalysisReportResultForTab + postedData.Header;
                List<FilterableMetadataResult> filter = new();
                if (ContextAccessor.KeyExistsInSession(session))
                {
                    filter = ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(session);
                }
                else
                {
                    INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights();
                    // List mode is set on the evaluator before the rows are built, so values in
                    // the tab are evaluated for list display.
                    FieldValueEvaluator.SetContext(MetadataConsultationModes.List, new UserRights(navigationRights), NavigationContextManager.User);

                    MetadataFilterParameter filterParameter = MetadataFilterService.GenerateMetadataFilterParameter(postedData.TagIds, postedData.DomainIds, postedData.MetadataTypeIds);

                    List<FilterableMetadataResult> lstFilter = ApplyFilterOnResults(SessionKeys.AnalysisReportResult, filterParameter);

                    List<FilterableMetadataResult> metadataToDisplay = new();

                    // The "all results" tab takes every filtered row sorted by main label. Other
                    // tabs take the group whose key equals the tab header under the posted
                    // grouping.
                    if (postedData.IsForAll)
                    {
                        metadataToDisplay = lstFilter.OrderBy(c => c.MainLabel).ToList();
                    }
                    else
                    {
                        IOrderedEnumerable<IGrouping<string, FilterableMetadataResult>> groupList = PrepareSort(lstFilter, (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value);
                        metadataToDisplay = groupList.FirstOrDefault(g => g.Key == postedData.Header)
                                                    .ToList();
                    }

                    var metadataBlock = BuildBlockMetadataForTab(metadataToDisplay, string.Empty);

                    // The built block replaces the posted one only when it has entries; otherwise
                    // whatever block came with the post is what gets cached below.
                    if (metadataBlock.MetadataList.Any())
                        postedData.MetadataBlock = metadataBlock;

                    if (postedData.MetadataBlock != null)
                    {
                        // Exact matches come first; OrderByDescending on the bool puts true before
                        // false and keeps the prior order within each.
                        filter = postedData.MetadataBlock.MetadataList.OrderByDescending(m => m.IsExactMatch).ToList();
                        ContextAccessor.SetElementInSession(session, filter);
                    }
                }
                // Kendo applies the paging and sorting in the grid request to the full cached
                // list.
                return Json(filter.ToDataSourceResult(request));
            }
            catch (Exception e)
            {
                Logger.Warn("Error full text search : " + e.Message);
                // The message is lowercased, so "Timeout" and "TIMEOUT" also select the timeout
                // view.
                if (e.Message.ToLower().Contains("timeout"))
                {
                    return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
                }
                return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
            }
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
