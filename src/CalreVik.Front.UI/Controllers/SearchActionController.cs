/*
 * Routes metadata searches by content to one of three search controllers and builds the list of
 * recent-search suggestions. GetLastSearchPerformed gets the search context ids from
 * GetContextListToSearch and loads the current user's sessions, newest first. It then pages
 * through tracked actions for those sessions and contexts, keeping the ones whose search content
 * matches the typed text. Each kept entry is cleaned by FormatSearchSuggestionText, deduplicated
 * on that cleaned text and turned into a view model with a redirect link. The list stops at eight
 * entries and is rendered newest first as a partial view.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Models.Search;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Exceptions.Technical.Connectivity;
using CalreVik.Framework.Helpers;
using CalreVik.Contracts.Constants;
using NullableExtensions = CalreVik.Framework.Extensions.NullableExtensions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Controller for search page
    /// </summary>
    [RequireAuthentication]
    public class SearchActionController : CalreVikControllerBase
    {
        #region Fields

        /// <summary>
        /// Shared by all instances of the controller; in this class it only logs the paging
        /// loop-guard error.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Redirect to the Metadata search Action
        /// </summary>
        /// <param name="isMarketplaceSearch">is marketplace search?</param>
        /// <param name="content">Content of the metadata to find</param>
        /// <param name="redirectUrl">Url of the page where to redirect if needed</param>
        /// <returns></returns>
        public IActionResult MetadataSearchByContent(bool isMarketplaceSearch, string content, string redirectUrl = null)
        {
            var searchTechnicalController = "Search";
            // The marketplace flag takes precedence, so the full-text setting is read only for
            // non-marketplace searches. bool.Parse throws FormatException unless the stored value
            // is "true" or "false", ignoring case and surrounding whitespace.
            if (isMarketplaceSearch)
            {
                searchTechnicalController = "DataMarketplaceSearch";
            }
            else if (bool.Parse(ApplicationSettingService.GetSettingValue("Technical_FullTextSearch", true)))
            {
                searchTechnicalController = "FullTextSearch";
            }
            // The anonymous object becomes route values, so content and redirectUrl reach the
            // target action as query parameters; a null redirectUrl is left out of the generated
            // URL.
            return RedirectToAction("MetadataSearchByContent", searchTechnicalController, new { content, redirectUrl });
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Marketplace searches use one named context. Standard searches combine the regular and
        /// API search contexts, so suggestions come from searches tracked under either one.
        /// </summary>
        private List<long> GetContextListToSearch(bool forDataMarketplace)
        {
            List<long> contextListId = new List<long>();
            if (forDataMarketplace)
            {
                var dataMarketplaceSearchContext = ContextManagementService.GetContextByName("Data Marketplace Search");
                contextListId = new List<long>() { dataMarketplaceSearchContext.Id.Value };
            }
            else
            {
                var searchContext = ContextManagementService.GetContextByName("Search");
                var apiSearchContext = ContextManagementService.GetContextByName("API Search");

                contextListId = new List<long>() { searchContext.Id.Value, apiSearchContext.Id.Value };
            }

            return contextListId;
        }

        /// <summary>
        /// Get last search performed by user
        /// </summary>
        /// <param name="searchText">Search text to filter suggesstions</param>
        /// <param name="forDataMarketplace">Is suggestions to load for data markeplace?</param>
        /// <returns></returns>
        [HttpGet]
        public IActionResult GetLastSearchPerformed(string searchText, bool forDataMarketplace)
        {
            List<long> contextListId = GetContextListToSearch(forDataMarketplace);

            var viewModelResult = new List<LastSearchViewModel>();
            // Throws before any data is read if no user id can be resolved for the navigation
            // context.
            var currentUserId = NullableExtensions.GetValueOrThrow(NavigationContextManager.UserId, "unable to resolve current user id");

            var ur = ActiveUserRightsProvider.GetNavigationRights(false);
            var fldValEvaluator = GetService<CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator>();

            fldValEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(ur), NavigationContextManager.User);
            // Sessions come back newest first, so the earliest pages of tracked actions lean
            // toward recent searches.
            List<long> sessionIds = SessionManagementService.GetAllOrderedDescSessionsForUserWithExtension(currentUserId)
                .Select(s => s.Id.Value)
                .ToList();

            // Chunks the session ids into lists no longer than MaximumElementsForCriteria, which
            // limits the size of each id list passed as a query criterion.
            var groupedSessionIds = IEnumerableTools.SplitList(sessionIds, SettingConsts.MaximumElementsForCriteria);

            string searchControllerName = forDataMarketplace ? "DataMarketplaceSearch" : "SearchAction";
            // Built once with empty content; each suggestion appends its URL-encoded search content
            // as the query string.
            string searchSuggestionUrl = UriGenerator.GetUriByAction("MetadataSearchByContent", searchControllerName, new { content = "" });
            foreach (List<long> sessionIdList in groupedSessionIds)
            {
                int pageIndex = 0;
                int loopCount = 0;
                List<ActionTracking> hits;
                do
                {
                    // Guards against paging that never runs out of hits. Once more than
                    // MaximumWhileIteration pages have been read, the error is logged and paging
                    // stops with what was gathered; no exception escapes.
                    if (loopCount > SettingConsts.MaximumWhileIteration)
                    {
                        var ex = new InfiniteLoopException(nameof(GetLastSearchPerformed));
                        Logger.Error(ex, "Impossible to load last search performed");
                        break;
                    }
                    loopCount++;

                    // Entries with null content are dropped. An empty searchText keeps every
                    // entry; otherwise matching ignores case and accents, so "cafe" matches "Café
                    // Sales".
                    hits = ActionTrackingManagementService.GetLastActionTrackingForSessionAndContextIds(pageIndex, 500, sessionIdList, contextListId).Where(at => at.SearchContent != null && (string.IsNullOrEmpty(searchText) || StringTools.ContainsCaseAndAccentInsensitive(at.SearchContent, searchText))).ToList();
                    // Advances by 500, the same number passed as the page size in the call above.
                    pageIndex += 500;


                    foreach (var item in hits)
                    {
                        var suggestionText = FormatSearchSuggestionText(item.SearchContent);

                        // Duplicates are compared on the cleaned text, so " sales " and "sales"
                        // give a single suggestion, and the first one found is kept.
                        if (viewModelResult.All(s => s.SearchText != suggestionText))
                        {
                            // The link escapes the raw search content, not the cleaned text, so
                            // "a&b" produces "...?content=a%26b".
                            var viewModel = new LastSearchViewModel
                            {
                                SearchText = suggestionText,
                                RedirectUrl = searchSuggestionUrl + '?' + "content=" + Uri.EscapeDataString(item.SearchContent),
                                SearchDate = item.CreationTime
                            };
                            viewModelResult.Add(viewModel);
                            // Eight is the suggestion cap. This break only leaves the foreach; the
                            // same check after it stops the paging loop too.
                            if (viewModelResult.Count == 8)
                            {
                                break;
                            }
                        }
                    }

                    if (viewModelResult.Count == 8)
                    {
                        break;
                    }

                } while (hits.Any());
                break;
            }

            // The final order is by creation time, newest first, whatever order the entries were
            // found in.
            var finalResult = viewModelResult.OrderByDescending(s => s.SearchDate).ToList();

            return PartialView("~/Views/Search/_SuggestionsFromLastSearchs.cshtml", finalResult);
        }

        /// <summary>
        /// Format search suggestion text
        /// </summary>
        /// <param name="searchText">Search text</param>
        /// <returns>Format searchText</returns>
        private string FormatSearchSuggestionText(string searchText)
        {
            // Trim runs after the forbidden characters are removed, so spaces left at the edges by
            // that removal are cut as well.
            return StringTools.RemoveForbiddenCharacter(searchText).Trim();
        }
        #endregion Private methods
    }
}
