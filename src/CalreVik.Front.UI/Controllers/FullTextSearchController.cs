/*
 * Serves the full-text metadata search pages and their AJAX calls. Every action hands its work to
 * an inherited FullTextSearchBase method. The overrides below set this controller to list-style
 * results in the "Search" context. They also pick the session keys the base class uses to store
 * the main result, the per-tab result and the suggestion result. The actions differ mainly in how
 * they report failure: page-level actions return the search error page, while suggestion actions
 * log a warning and return a JSON false.
 */
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.ActionContext.Abstractions.v2;
using CalreVik.Front.BLL.Commun.Constants;
using CalreVik.Front.BLL.Commun.ErrorMessages;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.PostedData.FilterDropdownElement;
using CalreVik.Front.BLL.PostedData.Search;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.BLL.Session.Common;
using CalreVik.Front.UI.Helpers;
using CalreVik.Front.UI.Helpers.Settings.Administration;
using CalreVik.Front.UI.Models.Base;
using CalreVik.Front.UI.Models.MenuOptions;
using CalreVik.Front.UI.Models.Search.FullText;
using CalreVik.Front.UI.Resources;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Search;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Controllers.Search;

namespace CalreVik.Front.UI.Controllers
{
    public class FullTextSearchController : FullTextSearchBase
    {
        protected override string ControllerLabel => "FullTextSearch";

        protected override ResultViewEnum ResultView => ResultViewEnum.List;

        protected override string Context => "Search";

        /// <summary>
        /// These keys decide where the base class keeps results between requests. The tab and
        /// endless-scroll actions can then work on a search that an earlier request ran.
        /// </summary>
        protected override string ResultSessionKey { get; } = SessionKeys.FullTextMetadataSearchResult;
        protected override string ResultForTabSessionKey { get; } = SessionKeys.FullTextMetadataSearchResultForTab;
        protected override string ResultForSuggestionSessionKey { get; } = SessionKeys.FullTextMetadataSearchSuggestionResult;

        public FullTextSearchController(IFieldValueEvaluator fieldValueEvaluator) : base(fieldValueEvaluator)
        {
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// This is the only action here that carries RequireAuthentication; the others rely on
        /// whatever the base controller enforces.
        /// </summary>
        [RequireAuthentication]
        public IActionResult MetadataSearchByContent(string content, bool isSearchMoreAction = false)
        {
            return MetadataSearchByContentBase(content, isSearchMoreAction);
        }

        /// <summary>
        /// Any exception from the base search is turned into the full-text search error page rather
        /// than passed up the pipeline.
        /// </summary>
        public IActionResult MetadataSearchResults(string content, bool isSearchMoreAction)
        {
            try
            {
                return MetadataSearchResultsBase(content, isSearchMoreAction);
            }
            catch (Exception ex)
            {
                return ReturnFullTextSearchPageError(ex);
            }
        }

        [HttpPost]
        public IActionResult MetadataSearchSuggestionResults(string content, bool isSearchMoreAction)
        {
            try
            {
                return MetadataSearchSuggestionResultsBase(content, isSearchMoreAction);
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace. The caller receives a JSON set
                // wrapping false, which lets client script tell a failed suggestion search from a
                // real result.
                Logger.Warn("Error full text search for suggestion : " + ex.Message);
                return new JsonResult(new JsonResultSet<bool>(false));
            }
        }

        public IActionResult DisplayMetadataSearchSuggestionResults()
        {
            try
            {
                // Suggestion results are always displayed in List view here, whatever ResultView
                // the base class would otherwise use.
                return DisplayMetadataSearchSuggestionResultsBase(ResultViewEnum.List);
            }
            catch (Exception ex)
            {
                Logger.Warn("Error full text search to display suggestion : " + ex.Message);
                return new JsonResult(new JsonResultSet<bool>(false));
            }

        }

        /// <summary>
        /// Unlike its neighbours, this action has no try/catch, so exceptions from
        /// LoadContentForTabBase pass straight up.
        /// </summary>
        [HttpPost]
        public IActionResult LoadContentForTab([FromBody] Models.Result.ElementResultTabItemViewModel postedData)
        {
            return LoadContentForTabBase(postedData);
        }

        /// <summary>
        /// The Kendo DataSourceRequest carries the paging state for endless scrolling. The posted
        /// tab item picks which tab's results are paged, and the page comes back as a Kendo
        /// DataSourceResult serialized to JSON.
        /// </summary>
        public IActionResult LoadContentForTabEndLessScrolling([DataSourceRequest] DataSourceRequest request, ElementResultTabItemViewModel postedData)
        {
            try
            {
                DataSourceResult resultModel = LoadingModelsForListViewPage(request, postedData);

                return Json(resultModel);
            }
            catch (Exception ex)
            {
                return ReturnFullTextSearchPageError(ex);
            }
        }

        /// <summary>
        /// The posted filter model is bound from the JSON body. Failures produce the same error
        /// page as the main search.
        /// </summary>
        [HttpPost]
        public IActionResult GetFilteredSearchResult([FromBody] FilterResultViewModel postedData)
        {
            try
            {
                return GetFilteredSearchResultBase(postedData);
            }
            catch (Exception ex)
            {
                return ReturnFullTextSearchPageError(ex);
            }
        }
		
		/// <summary>
		/// This uses the search-specific variant of the base rights-filter method and has no
		/// exception handling of its own.
		/// </summary>
		[HttpPost]
        public IActionResult GetRightsFilters([FromBody] ElementResultViewModel postedData)
        {
            return GetRightsFiltersBaseForSearch(postedData);
        }
    }
}
