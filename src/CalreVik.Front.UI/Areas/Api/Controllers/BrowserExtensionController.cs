/*
 * Serves a browser extension with JSON and Razor partial views. Every action first calls
 * AllowBrowserExtensionUsage, which checks an application setting and then the access token. Every
 * action except GetInformationsForExtension also reads the LanguageId request header through
 * GetLanguageForUser. GetSearchResultsForContent runs a full-text search, plus an AI search when
 * the licence allows it, merges the two and builds the filter lists. It also stores the result
 * items in the API cache under "BrowserExtensionSearchResults" and the user id, which
 * GetFilteredSearchResultsForContent later reads back and narrows. The shared _fieldValueEvaluator
 * gets its context through SetContext before the models that receive it are built, and any
 * exception in an action is logged and returned as a 500 carrying the message text.
 */
using System.Net;
using System.Text.Json;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Contracts.Constants;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.Favorite;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Api.Cache;
using CalreVik.Front.BLL.Api.Result;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using HttpContext = Microsoft.AspNetCore.Http.HttpContext;
using System;
using System.Collections.Generic;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Extensions;
using Microsoft.Extensions.Primitives;
using CalreVik.BLL.Core.Entities.FullTextSearch;

namespace CalreVik.Front.UI.Areas.Api.Controllers
{
    /// <summary>
    /// The controller is anonymous at the MVC level: each action does its own access control
    /// through AllowBrowserExtensionUsage, which ends in the base class's CheckAccessToken, and
    /// turns any non-OK result into a status code with the check's messages.
    /// </summary>
    [Route("api/[controller]")]
    [AllowAnonymous]
    [ApiController]
    public class BrowserExtensionController : ApiControllerBase
    {
        /// <summary>
        /// One static NLog logger for the whole class. Actions log through it before answering 500,
        /// and the helper searches log errors and debug timings through it.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        #region Fields

        private readonly IUserSettingService _userSettingService;
        private readonly IWebsiteHostingHelper _hostingHelper;
        /// <summary>
        /// A single evaluator instance shared by every method here. SearchMetadataFromUrl,
        /// GetLastFavoritesUpdates, LoadMetadataPreview and GetResults each call SetContext on it
        /// before building models that take it as a constructor argument.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;
        /// <summary>
        /// Created directly in the constructor rather than injected. It is only handed to
        /// BrowserExtensionMetadataPreviewModel.
        /// </summary>
        private readonly IDataTypeConversionManager _dataTypeConversionManager;
        private readonly IBrowserExtensionService _browserExtensionService;
        private readonly IApiCacheService _apiCacheService;
        private readonly IUrlProvider _urlProvider;

        #endregion

        #region Constructor

        /// <summary>
        /// Five of the dependencies go to ApiControllerBase. Services used below through "this" but
        /// not declared in this class, such as ApplicationSettingService, UserService and
        /// WorkflowEngine, are inherited from that base.
        /// </summary>
        public BrowserExtensionController(IApiTokenManagementService apiTokenManagementService, IUserRoleService userRoleService, IUserSettingService userSettingService, FieldValueFactory fieldValueFactory, IFieldValueEvaluator fieldValueEvaluator, 
            IWebsiteHostingHelper websiteHostingHelper, IBrowserExtensionService browserExtensionService, IApiCacheService apiCacheService, IUrlProvider urlProvider) :
            base(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
        {
            this._userSettingService = userSettingService;
            this._hostingHelper = websiteHostingHelper;
            this._fieldValueEvaluator = fieldValueEvaluator;
            // A new conversion manager per controller instance, because it is not among the
            // constructor parameters.
            this._dataTypeConversionManager = new DataTypeConversionManager();
            this._browserExtensionService = browserExtensionService;
            this._apiCacheService = apiCacheService;
            this._urlProvider = urlProvider;
        }


        #endregion

        #region Actions

        #region GET

        /// <summary>
        /// Returns the theme colours and the user's start page, language id and "open" label as
        /// data, not HTML. Unlike the other actions it needs no LanguageId header, because the
        /// language comes from the user record.
        /// </summary>
        [HttpGet("getInformationsForExtension")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult GetInformationsForExtension()
        {
            try
            {
                // A non-OK check (for example 403 when extension use is disabled in settings)
                // short-circuits with that status code and its message list.
                CheckTokenResult checkResult = AllowBrowserExtensionUsage();

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                // Informations about the extension (logo and color to display in the extension)
                BrowserExtensionInformationModel browserExtensionModel = new BrowserExtensionInformationModel();
                // Both colours are read straight from application settings and copied as they are.
                // No default is applied here when a setting is empty.
                browserExtensionModel.ApplicationMainColor = this.ApplicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", false);
                browserExtensionModel.ApplicationSecondaryColor = this.ApplicationSettingService.GetSettingValue("UICustomization_ThemeSecondaryColor", false);

                // Informations about the user (welcome message, logo and start page to load)
                GetUserInformation(ref browserExtensionModel, checkResult.UserId.Value);

                // checkResult.UserId.Value assumes an OK token check always carries a user id. A
                // null id throws and ends in the catch block as a 500.
                return StatusCode(StatusCodes.Status200OK, browserExtensionModel);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting informations for extension - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        /// <summary>
        /// Can answer in two shapes. It returns a small JSON object when the current page URL maps
        /// to exactly one metadata instance, and otherwise the home page partial view, so the
        /// caller has to handle both.
        /// </summary>
        [HttpGet("getHomePage")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult GetHomePage(string? currentUrl = null)
        {
            try
            {
                // The token check runs before the language check, so a bad token answers with its
                // own status even when the LanguageId header is also missing.
                CheckTokenResult checkResult = AllowBrowserExtensionUsage();

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                CheckLanguageResult resultLanguage = GetLanguageForUser();
                if(resultLanguage.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultLanguage.CodeResponse, resultLanguage.Messages);
                }

                // Detection runs only when currentUrl is non-empty and starts with one of the
                // UrlBase prefixes from the App_BrowserExtension_UrlDetection setting.
                if(this.IsUrlDetectionEnabled(currentUrl))
                {
                    // Detect if the current url correspond to a metadataInstance
                    long? metadataIdDetected = this.SearchMetadataFromUrl(currentUrl, checkResult.UserId.Value, resultLanguage.Language);
                    if(metadataIdDetected.HasValue)
                    {
                        // The detected id goes out under the single property name "p". When
                        // detection yields null, execution falls through to the normal home page.
                        return new JsonResult(new { p = metadataIdDetected });
                    }
                }

                // The language goes both on the page model and on its nested search bar model,
                // because the partial view reads it from both places.
                var browserExtensionModel = new BrowserExtensionHomePageModel();
                browserExtensionModel.Language = resultLanguage.Language;

                browserExtensionModel.SearchBarModel.Language = resultLanguage.Language;

                // Fills the two widget models (recently viewed metadata and favourite updates) on
                // browserExtensionModel before the view renders.
                LoadWidgetsForHomePage(checkResult.UserId.Value, resultLanguage.Language, ref browserExtensionModel);

                return PartialView("~/Areas/Api/Views/BrowserExtension/_HomePage.cshtml", browserExtensionModel);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting the home page for user - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        /// <summary>
        /// Renders only the search page shell, echoing the typed content and the language into the
        /// view model. No search runs here; results come from getSearchResultsForContent.
        /// </summary>
        [HttpGet("searchContent")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult SearchContent(string content)
        {
            try
            {
                // The search text is passed into the token check, unlike the non-search actions,
                // which call it without arguments.
                CheckTokenResult checkResult = AllowBrowserExtensionUsage(searchContent: content);

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                CheckLanguageResult resultLanguage = GetLanguageForUser();
                if (resultLanguage.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultLanguage.CodeResponse, resultLanguage.Messages);
                }

                var browserExtensionSearchBarModel = new BrowserExtensionSearchBarModel() { ContentSearch = content, Language = resultLanguage.Language };

                return PartialView("~/Areas/Api/Views/BrowserExtension/_SearchContentPage.cshtml", browserExtensionSearchBarModel);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting the search page content - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        /// <summary>
        /// Runs the combined search and renders the results with their filter lists. It also caches
        /// the raw result items per user so later filter requests can work without searching again.
        /// </summary>
        [HttpGet("getSearchResultsForContent")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult GetSearchResultsForContent(string content)
        {
            try
            {
                CheckTokenResult checkResult = AllowBrowserExtensionUsage(searchContent: content);

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                CheckLanguageResult resultLanguage = GetLanguageForUser();
                if (resultLanguage.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultLanguage.CodeResponse, resultLanguage.Messages);
                }

                // GetResults uses both the user id and the language: the user id for rights and
                // allowed workflow states, and the language for labels.
                BrowserExtensionSearchResultsModel searchResult = this.GetResults(content, checkResult.UserId.Value, resultLanguage.Language);
                // Stores only searchResult.Result.Results, the item list before any filter, keyed
                // by user id. ApplyFilterOnResults reads this same key and type back.
                this._apiCacheService.SetElements("BrowserExtensionSearchResults", checkResult.UserId.Value, searchResult.Result.Results);

                return PartialView("~/Areas/Api/Views/BrowserExtension/_SearchResultsContainer.cshtml", searchResult);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting the search results - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        /// <summary>
        /// POST because the filter selections arrive as a JSON body. It filters the list cached by
        /// the last getSearchResultsForContent call for this user, so without that call it renders
        /// an empty result list.
        /// </summary>
        [HttpPost("getFilteredSearchResultsForContent")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult GetFilteredSearchResultsForContent([FromBody] BrowserExtensionFilterPostedModel postedData)
        {
            try
            {
                CheckTokenResult checkResult = AllowBrowserExtensionUsage();

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                CheckLanguageResult resultLanguage = GetLanguageForUser();
                if (resultLanguage.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultLanguage.CodeResponse, resultLanguage.Messages);
                }

                // Filtering happens entirely on the cached items plus a tag-assignment lookup. The
                // filter lists built by GetResults are not rebuilt here.
                List<BrowserExtensionSearchResultItemModel> filteredResults = this.ApplyFilterOnResults(checkResult.UserId.Value, postedData);

                // A fresh items model wraps the filtered list so the results partial gets the
                // current language for its labels.
                BrowserExtensionSearchResultItemsModel searchResult = new BrowserExtensionSearchResultItemsModel(resultLanguage.Language);
                searchResult.Results = filteredResults;

                return PartialView("~/Areas/Api/Views/BrowserExtension/_SearchResults.cshtml", searchResult);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting the search results - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        /// <summary>
        /// Renders a preview of one metadata instance. Access is checked against the acting user
        /// before anything is loaded, and the check's status code (such as 404) is returned as it
        /// is when it is not OK.
        /// </summary>
        [HttpGet("getMetadataPreview")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status500InternalServerError)]
        public ActionResult GetMetadataPreview(long metadataId)
        {
            try
            {
                CheckTokenResult checkResult = AllowBrowserExtensionUsage();

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                CheckLanguageResult resultLanguage = GetLanguageForUser();
                if (resultLanguage.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultLanguage.CodeResponse, resultLanguage.Messages);
                }

                // CheckMetadataAccess is the base-class overload that takes the user id. Its
                // MetadataInstance is only read after an OK result.
                CheckMetadataResult checkMetadataAccess = this.CheckMetadataAccess(metadataId, checkResult.UserId.Value);
                if(checkMetadataAccess.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkMetadataAccess.CodeResponse, checkMetadataAccess.Messages);
                }
                MetadataInstance metadataInstance = checkMetadataAccess.MetadataInstance;

                // The full user record is loaded here because LoadMetadataPreview needs its
                // settings, rights and domain-role metadata rights.
                User actingUser = UserService.GetById(checkResult.UserId.Value, false, false);

                BrowserExtensionMetadataPreviewModel model = this.LoadMetadataPreview(metadataInstance, actingUser, resultLanguage.Language);

                return PartialView("~/Areas/Api/Views/BrowserExtension/_MetadataPreview.cshtml", model);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting the search results - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        /// <summary>
        /// Suggests up to eight distinct past search texts from the user's extension sessions,
        /// keeping only those that contain searchText. An empty or missing searchText keeps every
        /// tracked search.
        /// </summary>
        [HttpGet("getLastSearchPerformed")]
        public IActionResult GetLastSearchPerformed(string searchText)
        {
            try
            {
                CheckTokenResult checkResult = AllowBrowserExtensionUsage();

                if (checkResult.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
                }

                CheckLanguageResult resultLanguage = GetLanguageForUser();
                if (resultLanguage.CodeResponse != HttpStatusCode.OK)
                {
                    return StatusCode((int)resultLanguage.CodeResponse, resultLanguage.Messages);
                }

                List<Session> sessions = this.SessionManagementService.GetAllOrderedDescSessionsForUserWithExtension(userId: checkResult.UserId.Value).ToList();
                // The two tracking contexts are looked up by name. If either lookup yields null or
                // a context without an Id, the dereference below throws and the action answers
                // 500.
                Context searchContext = this.ContextManagementService.GetContextByName("Search");
                Context apiSearchContext = this.ContextManagementService.GetContextByName("API Search");
                List<long> listContextSearch = new List<long>() { searchContext.Id.Value, apiSearchContext.Id.Value };

                List<BrowserExtensionSuggestionLastSearchPerformed> searchesPerformed = new List<BrowserExtensionSuggestionLastSearchPerformed>();
                // Fills searchesPerformed in place, in the order the tracked actions come back
                // from the service.
                GetLatestSearchesPerformedForSession(sessions, listContextSearch, searchText, ref searchesPerformed);

                BrowserExtensionSuggestionLastSearchModel suggestionLastSearchModel = new BrowserExtensionSuggestionLastSearchModel();
                suggestionLastSearchModel.LastSearchPerformed = searchesPerformed;
                suggestionLastSearchModel.Language = resultLanguage.Language;

                return PartialView("~/Areas/Api/Views/BrowserExtension/_SuggestionLastSearchPerformed.cshtml", suggestionLastSearchModel);
            }
            catch (Exception e)
            {
                string errorMessageLog = "Error occurred while getting the home page for user - Message : " + e.Message;
                Logger.Error(errorMessageLog);
                return StatusCode(StatusCodes.Status500InternalServerError, errorMessageLog);
            }
        }

        #endregion

        #endregion

        #region Private Methods

        #region Validation

        /// <summary>
        /// Check if the browser extension can be used
        /// </summary>
        private CheckTokenResult AllowBrowserExtensionUsage(string searchContent = null)
        {
            // The second argument differs from the theme colour reads, which pass false. Only a
            // value equal to "true" in any letter case allows use; anything else, including an
            // empty string, returns 403 before the token is looked at.
            string authorizeUse = this.ApplicationSettingService.GetSettingValue("App_BrowserExtension_AuthorizeUse", true);

            if(authorizeUse.ToLower() != "true")
            {
                return new CheckTokenResult()
                {
                    CodeResponse = HttpStatusCode.Forbidden,
                    Messages = new List<string>() { "The use of the browser extension is not authorized" }
                };
            }

            // All extension actions ask for READ rights at both context and action level.
            // searchContent is only supplied by the two search endpoints.
            return CheckAccessToken(apiContextAction: ApiContextAction.READ, apiAction: ApiAction.READ, searchContent: searchContent);
        }

        #endregion

        #region Results Filters

        /// <summary>
        /// Narrows the cached search results with the posted filters. Within one filter kind the
        /// ids are ORed, and across kinds the conditions are ANDed, while an empty filter list
        /// leaves that kind unfiltered. For example, DomainsFilter [3] with MetadataTypesFilter [7,
        /// 9] keeps items in domain 3 whose type is 7 or 9.
        /// </summary>
        private List<BrowserExtensionSearchResultItemModel> ApplyFilterOnResults(long userId, BrowserExtensionFilterPostedModel filterPosted)
        {
            // Get results in session elem
            List<BrowserExtensionSearchResultItemModel>? resultsResult = this._apiCacheService.GetElements<List<BrowserExtensionSearchResultItemModel>>("BrowserExtensionSearchResults", userId);
            // No cached list for this user means no search has been stored yet, so an empty list
            // is returned rather than an error.
            if(resultsResult == null)
            {
                return new List<BrowserExtensionSearchResultItemModel>();
            }

            // Apply filters
            if(filterPosted.DomainsFilter.Any())
            {
                resultsResult = resultsResult.Where(r => filterPosted.DomainsFilter.Contains(r.DomainId)).ToList();
            }

            if(filterPosted.MetadataTypesFilter.Any())
            {
                resultsResult = resultsResult.Where(r => filterPosted.MetadataTypesFilter.Contains(r.MetadataTypeId)).ToList();
            }

            if(filterPosted.TagsFilter.Any())
            {
                // Get metadataInstanceIds linked to the tagIds filter
                List<TagAssignment> tags = this.TagAssignmentService.GetByTagIds(filterPosted.TagsFilter.ToList());
                // Tag assignments carry a nullable MetadataId. The distinct ids are compared
                // against each result's MetadataInstanceId, so an item is kept when any of the
                // posted tags is assigned to it.
                List<long?> metadataIds = tags.Select(ta => ta.MetadataId).Distinct().ToList();

                resultsResult = resultsResult.Where(r => metadataIds.Contains(r.MetadataInstanceId)).ToList();
            }

            return resultsResult;
        }

        #endregion

        #region URL Detection

        /// <summary>
        /// Maps a browsed URL to one metadata instance the user may read. It searches on the URL
        /// without its last path segment, then settles ties by comparing each candidate's URL tool
        /// field with the full URL. It returns null when nothing matches, or when more than one
        /// candidate still matches after that comparison.
        /// </summary>
        private long? SearchMetadataFromUrl(string url, long userId, Language language)
        {
            User actingUser = this.UserService.GetById(userId, false, false);

            // Get the allowed workflow state for the user
            List<long> workflowStateAllowedForUser = this.WorkflowEngine.GetAllowedState(actingUser).ToList();

            // We check for all user domain-rolemetadata and not just the current domain cause there's no sound in browsing url made in other domain
            UserRights actingUserRights = this.UserSecurityService.GetUserRights(actingUser);

            #region Context

            // The evaluator context must be set before the candidates' field values are read
            // through GetUrlToolFieldValue below.
            this._fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, actingUserRights, actingUser);

            #endregion

            // Drops everything from the last "/" onward. For example, ".../items/42" becomes
            // ".../items". A URL with no "/" gives LastIndexOf -1, Substring throws, and
            // GetHomePage answers 500.
            string urlWithoutId = url.Substring(0, url.LastIndexOf("/")); // Remove id

            // Search the metadataInstanceId concerned by the url
            List<long> metadataInstanceIds = this.GetMetadataIdsForUrlDetection(urlWithoutId, language, actingUserRights.AllUserDomainRoleMetadataRights, workflowStateAllowedForUser);

            if (metadataInstanceIds.Any())
            {
                // A single full-text hit is trusted directly, without comparing its URL field to
                // the full URL.
                if (metadataInstanceIds.Count == 1)
                {
                    return metadataInstanceIds.First();
                }
                else
                {
                    List<MetadataInstance> metadataInstances = this.MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true);

                    // The full, uncut URL must equal the instance's URL tool field exactly. If
                    // zero or two or more instances pass, the method falls through and returns
                    // null.
                    List<MetadataInstance> metadataInstancesFiltered = metadataInstances.Where(m => m.FieldValues.GetUrlToolFieldValue() == url).ToList();

                    if (metadataInstancesFiltered.Count == 1)
                    {
                        return metadataInstancesFiltered.First().Id;
                    }
                }
            }

            return null;
        }

        #endregion

        #region Fulltext Search

        /// <summary>
        /// Derives the search scope from the user's rights. It collects the distinct metadata types
        /// with AllowRead (narrowed to those with DetectedByBrowserExtension when forUrlDetection
        /// is true) and one RoleAndDomain per distinct (DomainId, RoleId) pair. For example, three
        /// rights rows for domain 1 with role 2 collapse into one RoleAndDomain.
        /// </summary>
        private void PrepareParametersForFullTextSearch(List<DomainRoleMetadataRights> domainRoleMetadataRights, out List<RoleAndDomain> userDomainsRoles, out List<MetadataType> metadataTypesAllowedToReadAndDetectable, bool forUrlDetection = false)
        {
            // MetadataTypeId.Value throws for a readable rights row without a metadata type id.
            List<long> metadataTypeIdsAllowedToRead = domainRoleMetadataRights.Where(drmr => drmr.AllowRead).Select(drmr => drmr.MetadataTypeId.Value).Distinct().ToList();

            // For url detection, only the metadata types detectable by the browser extension are kept
            metadataTypesAllowedToReadAndDetectable = this.MetadataTypeService.GetByIds(metadataTypeIdsAllowedToRead).Where(mt => !forUrlDetection || mt.DetectedByBrowserExtension).ToList();

            userDomainsRoles = domainRoleMetadataRights
                .DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                .Select(drmr => new RoleAndDomain(this.RoleService, this.DomainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId })
                .ToList();
        }

        /// <summary>
        /// Full-text lookup used only by URL detection, where content is the URL with its last
        /// segment removed. Any exception is logged and turned into an empty list, so a failed
        /// detection falls back to the normal home page instead of an error.
        /// </summary>
        private List<long> GetMetadataIdsForUrlDetection(string content, ILanguage language, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> allowedStateIds)
        {
            try
            {
                PrepareParametersForFullTextSearch(domainRoleMetadataRights, out List<RoleAndDomain> userDomainsRoles, out List<MetadataType> metadataTypesAllowedToReadAndDetectable, forUrlDetection: true);

                // Builds the per-type field filter from the detectable types' URL fields. An empty
                // dictionary means no readable type is detectable, so the search is skipped.
                Dictionary<long, List<long>> metadataIdFilterContentForUrlField = this.MetadataInstanceFullTextSearchService.DefineMetadataFilterContentForUrlField(metadataTypesAllowedToReadAndDetectable);

                if (metadataIdFilterContentForUrlField.Any())
                {
                    Logger.Debug("Start Searching by url from the metadata full text search service from extension");
                    SearchMetadataInstancesList fullTextSearchResult = this.MetadataInstanceFullTextSearchService.GetByContent(
                    content: content,
                    languageId: language.Id.Value,
                    rolesByDomain: userDomainsRoles,
                    searchKey: string.Empty,
                    allowedStateIds: allowedStateIds,
                    metadataTypes: metadataIdFilterContentForUrlField);
                    Logger.Debug("End Searching by url from the metadata full text search service from extension");

                    // Only the metadata ids are kept. SearchMetadataFromUrl loads the instances
                    // again itself when there is more than one.
                    return fullTextSearchResult.Results.Select(r => r.MetadataId).ToList();
                }

                return new List<long>();
            }
            catch(Exception ex)
            {
                Logger.Error("Error occurred while searching metadata from url - Message : " + ex.Message);

                return new List<long>();
            }   
        }

        /// <summary>
        /// Two-step full-text search. The index is queried with the single longest word of the
        /// accent-stripped text, and the hits are then kept only when one field contains every
        /// other word as a whole word. The survivors are loaded from the database and sorted by
        /// MainLabel.
        /// </summary>
        private List<BrowserExtensionSearchResultItemModel> GetFullTextSearchResults(string content, ILanguage language, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> allowedStateIds)
        {
            PrepareParametersForFullTextSearch(domainRoleMetadataRights, out List<RoleAndDomain> userDomainsRoles, out List<MetadataType> metadataTypesAllowedToReadAndDetectable);

            Dictionary<long, List<long>> metadataIdFilterContentForField = this.MetadataInstanceFullTextSearchService.DefineMetadataFilterContentForField(metadataTypesAllowedToReadAndDetectable);

            // Do a first search 
            var contentWithoutAccent = StringTools.RemoveDiacritics(content);
            // Split() with no arguments splits on whitespace, and the stable descending sort keeps
            // input order for equal lengths. For example, "annual sales report" gives ["annual",
            // "report", "sales"], so firstWord is "annual" and wordsToCheck is ["report",
            // "sales"].
            var searchWords = contentWithoutAccent.Split().OrderByDescending(w => w.Length).ToList();
            // An empty search text still yields one element from Split(), an empty string, so this
            // index access does not fail for "".
            string firstWord = searchWords[0];
            List<string> wordsToCheck = searchWords.Skip(1).ToList();

            Logger.Debug("Start Searching by content from the metadata full text search service from extension");
            // The longest word drives the index query in AtLeastOne mode. The whole
            // accent-stripped text also goes along as typedText.
            SearchMetadataInstancesList fullTextSearchResult = this.MetadataInstanceFullTextSearchService.GetByContent(
                content: firstWord,
                languageId: language.Id.Value,
                rolesByDomain: userDomainsRoles,
                searchKey: string.Empty,
                allowedStateIds: allowedStateIds,
                searchMode: CalreVik.Framework.FullTextSearch.SearchModeEnum.AtLeastOne,
                metadataTypes: metadataIdFilterContentForField,
                typedText: contentWithoutAccent);
            Logger.Debug("End Searching by content from the metadata full text search service from extension");

            // When the service flags the content as too small, no results are loaded and the user
            // gets an empty list.
            if (!fullTextSearchResult.ContentTooSmall)
            {
                // Second filter on all words
                if (wordsToCheck.Count() > 0)
                {
                    // Runs only for multi-word input. The lazy enumerable from
                    // CheckAllWordsForFullTextResult is materialised here, replacing the service's
                    // result list.
                    fullTextSearchResult.Results = CheckAllWordsForFullTextResult(wordsToCheck, fullTextSearchResult).ToList();
                }

                // Load the metadata instances

                var metadataInstanceIds = fullTextSearchResult.Results.Select(r => r.MetadataId).ToList();

                // The instance list comes from the database with the ids left after word
                // filtering. The result models are then built from these instances, not from the
                // full-text hits.
                var metadataInstances = this.MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true);

                return LoadSearchResultsFromMetadataInstance(metadataInstances, language).OrderBy(r => r.MainLabel).ToList();
            }
            else
            {
                return new List<BrowserExtensionSearchResultItemModel>();
            }
        }

        #endregion

        #region Home page

        /// <summary>
        /// Load widgets for home page.
        /// </summary>
        private void LoadWidgetsForHomePage(long userId, Language language, ref BrowserExtensionHomePageModel model)
        {
            // Fills both home page widgets. Recently viewed metadata comes from action tracking in
            // the user's non-API sessions, and favourite updates come from the user's favourites.
            // Both use the same allowed workflow states and domain-role rights so access is judged
            // the same way.
            model.WidgetLastVisualizationModel.Language = language;

            // Get latest metadata visualized
            List<BrowserExtensionWidgetLastMetadataVisualizedModel> metadataVisualized = new List<BrowserExtensionWidgetLastMetadataVisualizedModel>();

            #region Last favorites updates variable

            var lastFavoritesUpdates = new List<BrowserExtensionWidgetLastFavoritesUpdatesItemModel>();

            #endregion

            // The user record, allowed workflow states and domain-role metadata rights are loaded
            // once and shared by both widget loaders.
            User actingUser = this.UserService.GetById(userId, false, false);

            List<long> allowedStates = this.WorkflowEngine.GetAllowedState(actingUser).ToList();

            var domainRoleMetadataRightsForUser = this.GetDomainRoleMetadataRightsForUser(actingUser);

            // The session list is passed to both loaders, but only GetLatestMetadataVisualized
            // reads it.
            List<Session> sessions = this.SessionManagementService.GetAllOrderedDescSessionsForUserWithExtension(userId: userId).ToList();

            this.GetLatestMetadataVisualized(
                allowedStates: allowedStates,
                allDomainMetadataRights: domainRoleMetadataRightsForUser,
                sessions: sessions,
                language: language,
                ref metadataVisualized);

            // Get lastest favorites updates

            GetLastestFavoritesUpdates(
                user: actingUser,
                allowedStates: allowedStates,
                domainRoleMetadataRightsForUser: domainRoleMetadataRightsForUser,
                sessions: sessions,
                language: language,
                favoritesUpdates: ref lastFavoritesUpdates);

            // Load model data for home page
            model.WidgetLastVisualizationModel.MetadataVisualizedModels = metadataVisualized.OrderByDescending(m => m.ActionTime).ToList();

            // Favourite updates arrive already sorted by GetLastFavoritesUpdates. The visualized
            // list is sorted on the line above because its loader appends in tracking order.
            model.WidgetLastFavoritesUpdatesModel.LastFavoritesUpdates = lastFavoritesUpdates;
        }

        /// <summary>
        /// Load and create favorites updates informations to load in the home page
        /// </summary>
        private void GetLastestFavoritesUpdates(User user, List<long> allowedStates, List<DomainRoleMetadataRights> domainRoleMetadataRightsForUser, List<Session> sessions, Language language, ref List<BrowserExtensionWidgetLastFavoritesUpdatesItemModel> favoritesUpdates)
        {
            #region Extracting favorites

            // GetValueOrThrow raises with the given message when the user has no id, which ends in
            // GetHomePage's catch as a 500.
            var favoritesMetadataInstance = FavoriteService.GetForUser(user.Id.GetValueOrThrow("Unable to resolve acting user")).ToList();

            var favoritesInstanceWithEvent = MetadataInstanceSearchService.GetFavoritesMetadataInstanceForDashboard(favoritesMetadataInstance, DateTime.MinValue);

            // The ref list is replaced by a new list here, not appended to.
            favoritesUpdates = GetLastFavoritesUpdates(
                user: user,
                metadataInstancesWithEvents: favoritesInstanceWithEvent,
                allowedRights: domainRoleMetadataRightsForUser,
                allowedStateIds: allowedStates,
                language: language);

            #endregion
        }

        /// <summary>
        /// Get the latest favorites updates (at most 4 elements)
        /// </summary>
        private List<BrowserExtensionWidgetLastFavoritesUpdatesItemModel> GetLastFavoritesUpdates(User user, List<FavoriteEventTime> metadataInstancesWithEvents, List<DomainRoleMetadataRights> allowedRights, List<long> allowedStateIds, Language language)
        {

            // Rights are computed for the given user, while the evaluator's user argument comes
            // from NavigationContextManager.User.
            var ur = this.UserSecurityService.GetUserRights(user);
            this._fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, ur, this.NavigationContextManager.User);

            // Only the 16 most recent favourite events are examined. Several events can belong to
            // one instance, so this window can yield fewer than four items.
            var sortedMetadataInstancesWithEvents = metadataInstancesWithEvents.OrderByDescending(mie => mie.EventTime).Take(16);

            var favoritesUpdates = new List<BrowserExtensionWidgetLastFavoritesUpdatesItemModel>();

            foreach (var mie in sortedMetadataInstancesWithEvents)
            {
                // Stops after four models are built, even when more of the 16 events remain
                // unchecked.
                if (favoritesUpdates.Count == 4)
                    break; // We search at most 4 elements

                MetadataInstance metadataInstance = mie.MetadataInstance;

                // Each instance goes through the states-and-rights overload of
                // CheckMetadataAccess. Inaccessible instances are skipped and do not count toward
                // the limit of four.
                var metadataInstanceResult = this.CheckMetadataAccess(metadataInstance.Id.Value, allowedStateIds, allowedRights);

                if (metadataInstanceResult.CodeResponse == HttpStatusCode.OK && !favoritesUpdates.Any(si => si.Instance.Id == metadataInstance.Id))
                {
                    // Gathers all events for this instance from the full input, not just the
                    // 16-item window, so the model can show every event it has.
                    List<FavoriteEventTime> currentEvents = metadataInstancesWithEvents.Where(x => x.MetadataInstance == metadataInstance).ToList();

                    var favoritesUpdateElem = new BrowserExtensionWidgetLastFavoritesUpdatesItemModel(this._hostingHelper, this._browserExtensionService);

                    favoritesUpdateElem.Load(currentEvents, metadataInstanceResult.MetadataInstance, language, MetadataTypePictureService);

                    favoritesUpdates.Add(favoritesUpdateElem);
                }
            }

            // ActionTime is set by the item's Load from its events, so the final order can differ
            // from the event order used for selection.
            return favoritesUpdates.OrderByDescending(x => x.ActionTime).ToList();
        }

        /// <summary>
        /// Get the latest metadata visualized for the current user
        /// </summary>
        private void GetLatestMetadataVisualized(List<long> allowedStates, List<DomainRoleMetadataRights> allDomainMetadataRights, List<Session> sessions, Language language, ref List<BrowserExtensionWidgetLastMetadataVisualizedModel> metadataVisualized)
        {
            // Spliting sessions (List<> Contains is limited to 2000 elements)
            var sessionIds = sessions.Where(s => s.IsApiSession == false).Select(s => s.Id.Value).ToList();
            // SplitList breaks the ids into chunks, following the size limit noted above. API
            // sessions are excluded, so views made through the extension API do not count.
            IEnumerable<List<long>> sessionsSplitted = sessionIds.SplitList();

            #region Portal search

            // The three contexts whose tracked actions count as a metadata view are looked up by
            // name. A missing one makes the ".Id.Value" dereference throw.
            Context contextPortal = this.ContextManagementService.GetContextByName("Portal");
            Context contextAdvancedModule = this.ContextManagementService.GetContextByName("Advanced Module");
            Context contextDataMarketplace = this.ContextManagementService.GetContextByName("Data Marketplace");
            List<long> listContextReadMetadata = new List<long>() { contextPortal.Id.Value, contextAdvancedModule.Id.Value, contextDataMarketplace.Id.Value };

            foreach (List<long> sessionIdSplitted in sessionsSplitted)
            {
                var numberActionSkipped = 0;
                List<ActionTracking> actions;

                do
                {
                    // Pages through tracked actions 500 at a time, offset by numberActionSkipped,
                    // keeping only actions that reference a metadata instance.
                    actions = this.ActionTrackingManagementService.GetLastActionTrackingForSessionAndContextIds(numberActionSkipped, 500, sessionIdSplitted, listContextReadMetadata).Where(at => at.MetadataInstanceId.HasValue).ToList();

                    numberActionSkipped += 500;

                    List<long> metadataInstanceIds = actions.Select(at => at.MetadataInstanceId.Value).ToList();

                    foreach (var action in actions)
                    {
                        // The lookup returns the action's own MetadataInstanceId, since that id is
                        // in metadataInstanceIds by construction.
                        long metadataInstanceId = metadataInstanceIds.FirstOrDefault(m => m == action.MetadataInstanceId.Value);

                        // Access is checked per action. The same instance seen several times is
                        // checked again each time but added only once, on the first pass that the
                        // dedupe check below lets through.
                        var metadataInstanceResult = this.CheckMetadataAccess(metadataInstanceId, allowedStates, allDomainMetadataRights);

                        if (metadataInstanceResult.CodeResponse == HttpStatusCode.OK && !metadataVisualized.Any(mv => mv.MetadataInstanceId == metadataInstanceId))
                        {
                            var metadata = new BrowserExtensionWidgetLastMetadataVisualizedModel(this._hostingHelper, this._browserExtensionService);
                            metadata.Load(metadataInstanceResult.MetadataInstance, language, MetadataTypePictureService);

                            // The tracking time is converted to the user's time zone.
                            // LoadWidgetsForHomePage later sorts the widget by this value.
                            metadata.ActionTime = DataTypeConversionManager.ConvertToTimeZoneUser(action.CreationTime);

                            metadataVisualized.Add(metadata);

                        }

                        // Returns as soon as five distinct instances are collected, leaving the
                        // remaining pages and chunks unread.
                        if (metadataVisualized.Count == 5)
                        {
                            return;
                        }
                    }

                } while (actions.Any());

                // The break after the do-while means only the first chunk from SplitList is read.
                break;
            }

            #endregion
        }

        #endregion

        #region Suggestion

        /// <summary>
        /// Collects up to eight distinct search texts from tracked search actions, in the order the
        /// service returns them. It pages 500 actions at a time and stops at eight, at the end of
        /// the pages, or when the loop guard is exceeded.
        /// </summary>
        private void GetLatestSearchesPerformedForSession(List<Session> sessions, List<long> listContextSearch, string searchText, ref List<BrowserExtensionSuggestionLastSearchPerformed> searchesPerformed)
        {
            // Unlike the visualized-metadata loader, API sessions are kept here, so searches made
            // through the extension API are suggested too.
            var sessionIds = sessions.Select(s => s.Id.Value).ToList();
            IEnumerable<List<long>> sessionsSplitted = sessionIds.SplitList();

            foreach (List<long> sessionIdSplitted in sessionsSplitted)
            {
                var numberActionSkipped = 0;
                List<ActionTracking> actions;

                int securityGuard = 0;
                do
                {
                    // After SettingConsts.MaximumWhileIteration pages the method logs an
                    // InfiniteLoopException, without throwing it, and returns what it has so far.
                    if (securityGuard > SettingConsts.MaximumWhileIteration)
                    {
                        var ex = new CalreVik.Framework.Exceptions.Technical.Connectivity.InfiniteLoopException("GetLastSearchPerformed");
                        Logger.Error(ex, "Impossible to load last search performed");
                        return;
                    }
                    securityGuard++;

                    // Actions with no SearchContent are dropped. searchText is matched as a
                    // substring through ContainsCaseAndAccentInsensitive, and an empty searchText
                    // keeps every search.
                    actions = this.ActionTrackingManagementService.GetLastActionTrackingForSessionAndContextIds(numberActionSkipped, 500, sessionIdSplitted, listContextSearch)
                            .Where(at => at.SearchContent != null && (string.IsNullOrEmpty(searchText) || at.SearchContent.ContainsCaseAndAccentInsensitive(searchText))).ToList();

                    numberActionSkipped += 500;

                    foreach (var action in actions)
                    {
                        // Dedupe uses ordinal string equality, so "Sales" and "sales" both appear
                        // as separate suggestions.
                        if (!searchesPerformed.Any(s => s.SearchText == action.SearchContent))
                        {
                            var searchPerformed = new BrowserExtensionSuggestionLastSearchPerformed()
                            {
                                SearchText = action.SearchContent
                            };

                            searchesPerformed.Add(searchPerformed);

                            if (searchesPerformed.Count == 8)
                            {
                                return;
                            }
                        }
                    }
                } while (actions.Any());

                // As in GetLatestMetadataVisualized, only the first session chunk is processed.
                break;
            }
        }

        #endregion

        #region Shared

        /// <summary>
        /// Fills the user part of the information model: start page and its parameter, the user's
        /// default language id, and the localised "open" label.
        /// </summary>
        private void GetUserInformation(ref BrowserExtensionInformationModel model, long userId)
        {
            var user = this.UserService.GetById(userId, false, false);
            List<UserSetting> userSettings = this._userSettingService.GetForUser(userId);
            SettingUsage usersSettingUsage = this.SettingUsageService.GetUserSettingsUsage();

            // parameterStartPage is non-empty only when the advanced-module start page is chosen
            // with an accessible metadata type.
            StartPage startPageUser = this.GetStartPageUser(user, userSettings, usersSettingUsage, out string parameterStartPage);

            model.LoadStartPageUser(startPageUser, parameterStartPage);

            // DefaultLanguageId.Value throws for a user without a default language, which ends as
            // a 500.
            model.LanguageId = user.DefaultLanguageId.Value;

            model.OpenMessage = this.UITranslationProvider.GetLabel("Generic.Labels", "open", user.DefaultLanguage);
        }

        /// <summary>
        /// Picks the start page for the user. It starts from the page in their
        /// Usr_SelectedStartPage setting, or the technical default when unset. The advanced-module
        /// and data-marketplace pages need feature access, and the advanced one also needs an
        /// accessible metadata type. A page failing its check falls back to the technical default
        /// if that is not one of those two pages, and to "PortalHomePage" otherwise.
        /// </summary>
        private StartPage GetStartPageUser(User user, List<UserSetting> userSettings, SettingUsage settingUsage, out string parameterStartPage)
        {
            #region Default start page

            parameterStartPage = "";

            ISettingDefinition settingDefinitionDefaultStartPage = this.SettingDefinitionService.GetByKey("Usr_SelectedStartPage", settingUsage);
            // Settings are matched by definition id. A user without the setting gets null here and
            // later uses the technical default.
            var userSettingDefaultStartPage = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionDefaultStartPage.Id);

            ISettingDefinition settingDefinitionDefaultStartPageParameter = this.SettingDefinitionService.GetByKey("Usr_SelectedStartPageParameter", settingUsage);
            UserSetting userSettingDefaultStartPageParameter = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionDefaultStartPageParameter.Id);

            // The null-conditional call lifts the long to long?, so a missing user setting gives
            // null instead of a value.
            long? defaultStartPageId = userSettingDefaultStartPage?.GetValueAs<long>();
            StartPage defaultStartPage;

            // Start page identified as default start page
            if (defaultStartPageId.HasValue)
            {
                defaultStartPage = this.StartPageService.GetById(defaultStartPageId.Value, false, false);
            }
            // load technical default start page
            else
            {
                defaultStartPage = StartPageService.GetDefaultStartPage();
            }

            // When the selected or default page resolves to null, no fallback runs and the method
            // returns null at the end.
            if (defaultStartPage != null)
            {
                //check if user has the right to access the default start page
                if (defaultStartPage.InternalName == "AdvancedModulePage")
                {

                    // Feature access is checked with a null third argument, the same way in both
                    // restricted branches.
                    var userAllowed = this.UserSecurityService.UserHasApplicationFeatureAccess(
                    user,
                    "FunctionalityAccess_AdvancedModule",
                    null);

                    if (userAllowed)
                    {
                        var metadataTypeId = userSettingDefaultStartPageParameter?.GetValueAs<long>();
                        // Without a stored metadata type id, or with one the user cannot reach,
                        // this page is rejected and the fallback below runs, even though the
                        // feature check passed.
                        if(metadataTypeId.HasValue && this.CheckMetadataTypeAccess(metadataTypeId.Value, user.Id.Value).CodeResponse == HttpStatusCode.OK)
                        {
                            // The parameter is the type id as decimal digits. For example, id 12
                            // gives "12".
                            parameterStartPage = metadataTypeId.ToString();
                            return defaultStartPage;
                        }
                    }
                }
                else if (defaultStartPage.InternalName == "DataMarketplacePage")
                {
                    var userAllowed = this.UserSecurityService.UserHasApplicationFeatureAccess(
                    user,
                    "FunctionalityAccess_DataMarketplace",
                    null);

                    if (userAllowed)
                    {
                        return defaultStartPage;
                    }
                }
                else
                {
                    return defaultStartPage;
                }

                #region User is not authorized to access the start page, or the start page support a potential authorisation

                //Get back to the technical default start page
                defaultStartPage = this.StartPageService.GetDefaultStartPage();
                // The technical default is returned only when it is neither restricted page. Its
                // access is not re-checked, so a restricted default is skipped in favour of
                // PortalHomePage.
                if (defaultStartPage != null && defaultStartPage.InternalName != "AdvancedModulePage" && defaultStartPage.InternalName != "DataMarketplacePage")
                {
                    return defaultStartPage;
                }

                //fallback to "portal page"
                return this.StartPageService.GetByName("PortalHomePage");

                #endregion
            }

            #endregion

            return defaultStartPage;
        }

        #region Shared search

        /// <summary>
        /// Builds the preview model for one instance. It gathers the user's time zone setting, the
        /// application default language as fallback, the user's domain-role rights, and the parent
        /// instances for parent-reference fields, then sets the evaluator context before
        /// constructing the model.
        /// </summary>
        private BrowserExtensionMetadataPreviewModel LoadMetadataPreview(MetadataInstance metadataInstance, User user, ILanguage language)
        {
            ISettingDefinition settingDefinitionTimeZone = this.GetSettingDefinitionTimeZone();

            Language appDefaultLanguage = LanguageService.GetDefaultLanguage();

            List<UserSetting> userSettings = this._userSettingService.GetForUser(user.Id);
            // The raw time zone value is passed through as stored. Null when the user has no such
            // setting.
            string timeZoneValue = userSettings.FirstOrDefault(f => f.SettingDefinitionId == settingDefinitionTimeZone.Id)?.SettingRawValue;

            List<DomainRoleMetadataRights> allDomainRoleMetadataRightsForUser = this.GetDomainRoleMetadataRightsForUser(user);

            // Only the type's parent-reference fields are kept. They are also passed to the model
            // as referenceFields.
            List<Field> categoryFields = this.FieldService.GetAllForMetadataTypeId(metadataInstance.MetadataTypeId.Value).Where(f => f.DataType.IsParentReferenceField()).ToList();
            Dictionary<int, List<MetadataInstance>> categoryLabelParentReferenceValues = new Dictionary<int, List<MetadataInstance>>();
            if (categoryFields.Any())//do not retrieve if useless
            {
                // Parents are resolved in the instance's own domain. GetDomainId().Value throws
                // when the instance has no domain.
                categoryLabelParentReferenceValues = this.GetMetadataInstanceParents(metadataInstance, allDomainRoleMetadataRightsForUser, user, metadataInstance.GetDomainId().Value);
            }

            #region Context

            var userRights = this.UserSecurityService.GetUserRights(user);
            // Must run before the model is constructed, because the model keeps the same
            // _fieldValueEvaluator instance.
            this._fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, userRights, user);

            #endregion

            var model = new BrowserExtensionMetadataPreviewModel(this._fieldValueEvaluator, this._dataTypeConversionManager, this._hostingHelper, this._browserExtensionService, this.UITranslationProvider, this.FieldCategoryService, this._urlProvider, this.FieldService);

            model.Load(metadataInstance: metadataInstance, userTimeZone: timeZoneValue, domainRoleMetadataRights: allDomainRoleMetadataRightsForUser, language: language, fallbackLanguage: appDefaultLanguage, metadataTypePictureService: MetadataTypePictureService,
                tagAssignmentManagementService: TagAssignmentManagementService, valueListChoiceService: ValueListChoiceService, valueListsReadoutService: ValueListsReadoutService,
                parents: categoryLabelParentReferenceValues, referenceFields: categoryFields
                , userRights: userRights);

            return model;
        }

        /// <summary>
        /// Runs the full-text and, when licensed, AI searches for the user, merges them with
        /// full-text items first, marks the first item of each kind when AI is active, and then
        /// builds the filter lists from the merged items.
        /// </summary>
        private BrowserExtensionSearchResultsModel GetResults(string content, long userId, ILanguage language)
        {
            BrowserExtensionSearchResultsModel searchResultModel = new BrowserExtensionSearchResultsModel();

            #region Context

            User actingUser = this.UserService.GetById(userId, false, false);

            // Get the allowed workflow state for the user
            List<long> allowedStateIds = this.WorkflowEngine.GetAllowedState(actingUser).ToList();

            UserRights actingUserRights = this.UserSecurityService.GetUserRights(actingUser);

            this._fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, actingUserRights, actingUser);

            #endregion

            BrowserExtensionSearchResultItemsModel searchResult = new BrowserExtensionSearchResultItemsModel(language);
            List<BrowserExtensionSearchResultItemModel> resultAi = new List<BrowserExtensionSearchResultItemModel>();

            // Full text search
            Task<List<BrowserExtensionSearchResultItemModel>> taskFullTextRetrieveMetadata = Task.Run(() => this.GetFullTextSearchResults(content, language, actingUserRights.AllUserDomainRoleMetadataRights, allowedStateIds));

            // AI Search
            bool canUseAiSearch = this.LicenceManagementService.AiSearchModuleIsActivate();
            if (canUseAiSearch)
            {
                Task<List<BrowserExtensionSearchResultItemModel>> taskAiSearchMetadata = Task.Run(() => this.GetAiSearchResults(content, language, actingUserRights.AllUserDomainRoleMetadataRights, allowedStateIds));
                // Blocking on .Result waits for the AI task. GetAiSearchResults catches its own
                // errors, so a failing AI search gives an empty list, not an exception.
                resultAi = taskAiSearchMetadata.Result;
            }

            // Full-text items come first in the union, and DistinctBy keeps the first item per
            // MetadataInstanceId. An instance found by both searches therefore keeps its full-text
            // entry, with IsAiSearchResult false.
            List<BrowserExtensionSearchResultItemModel> results = taskFullTextRetrieveMetadata.Result.Union(resultAi).DistinctBy(r => r.MetadataInstanceId).ToList();

            // The exact-match markers are set only when AI results may be mixed in, so pure
            // full-text results carry neither flag.
            if (canUseAiSearch)
            {
                // Populate IsFirstExactMatch and IsFirstNotExactMatch information for the list
                PopulateExactMatchInformations(ref results);
            }

            searchResult.Results = results;

            searchResultModel.Result = searchResult;

            // Filter lists are built from the merged items, so they offer only domains, types and
            // tags that actually occur in the results.
            LoadFilterFromResults(language, ref searchResultModel);

            return searchResultModel;
        }

        /// <summary>
        /// Marks the first full-text item as IsFirstExactMatch and the first AI item as
        /// IsFirstNotExactMatch, leaving the others unchanged. For example, for [FT, FT, AI, AI]
        /// item 0 gets the first flag and item 2 the second.
        /// </summary>
        private void PopulateExactMatchInformations(ref List<BrowserExtensionSearchResultItemModel> fullTextResult)
        {
            bool firstNotExactMatchPopulated = false;
            bool firstExactMatchPopulated = false;
            foreach (var fullTextResultElem in fullTextResult)
            {
                if (!firstExactMatchPopulated && !fullTextResultElem.IsAiSearchResult)
                {
                    fullTextResultElem.IsFirstExactMatch = true;
                    firstExactMatchPopulated = true;
                }
                else if (!firstNotExactMatchPopulated && fullTextResultElem.IsAiSearchResult)
                {
                    fullTextResultElem.IsFirstNotExactMatch = true;
                    firstNotExactMatchPopulated = true;
                }
            }
        }

        /// <summary>
        /// Queries the AI search service, scores each metadata id by its best field score, loads
        /// those instances and builds result items flagged as AI results. Errors are logged and
        /// swallowed, returning whatever was added before the failure.
        /// </summary>
        private List<BrowserExtensionSearchResultItemModel> GetAiSearchResults(string content, ILanguage language, List<DomainRoleMetadataRights> domainRoleMetadataRights, List<long> allowedStateIds)
        {
            var metadataInstanceFounds = new List<BrowserExtensionSearchResultItemModel>();

            try
            {
                Logger.Debug("Start Searching by content from the metadata AI search service for extension");
                var aiResult = this.MetadataInstanceAiSearchService.GetByContent(
                content: content,
                languageId: language.Id.Value,
                allUserDomainRoleMetadataRights: domainRoleMetadataRights,
                allowedStateIds: allowedStateIds,
                forDataMarketplace: false);
                Logger.Debug("End Searching by content from the metadata AI search service for extension");

                // Note that aiResult.Results is a dictionary with metadataId as key
                var scoreByMetadataId = aiResult.Results.Values
                                    .ToDictionary(
                                    r => r.MetadataId,
                                    r => r.FieldValuesResult.Max(fvr => fvr.Score));

                // Each metadata id's score is the maximum Score over its field results. For
                // example, field scores 0.4 and 0.7 give 0.7, and an id with no field results
                // makes Max throw into the catch below.
                var metadataListFounds = this.MetadataInstanceService.GetByIdsFromDataBase(scoreByMetadataId.Keys.ToList(), true);

                var resultMetadataIdFounds = new Dictionary<long, string>();
                foreach (var metadataResult in scoreByMetadataId)
                {
                    // Ids the database does not return are silently skipped.
                    var metadataInstance = metadataListFounds.FirstOrDefault(m => m.Id == metadataResult.Key);
                    if (metadataInstance != null)
                    {
                        var metadataScore = metadataResult.Value;

                        var metadataInstanceModel = new BrowserExtensionSearchResultItemModel(this._fieldValueEvaluator, this._hostingHelper, this._browserExtensionService);

                        // Each call gets its own empty resultMetadataIdFounds dictionary, unlike
                        // the full-text path, which shares one dictionary across all items.
                        metadataInstanceModel.LoadFromMetadataInstance(metadataInstance: metadataInstance, language: language, this.MetadataTypePictureService, ref resultMetadataIdFounds);

                        // Set some informations related to AI search
                        metadataInstanceModel.Score = metadataScore;
                        metadataInstanceModel.IsAiSearchResult = true;

                        metadataInstanceFounds.Add(metadataInstanceModel);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while searching for AI from browser extension");
            }

            // LINQ ordering is stable, so sorting by MainLabel and then by descending Score leaves
            // equal scores in label order. For example, two items at 0.8 appear alphabetically
            // before any item at 0.5.
            return metadataInstanceFounds.OrderBy(r => r.MainLabel).OrderByDescending(r => r.Score).ToList();
        }

        /// <summary>
        /// Builds the three filter lists (metadata types, domains, tags) from distinct values in
        /// the results. Each list is sorted by its label in the given language, and the filter
        /// model replaces model.Filters.
        /// </summary>
        private void LoadFilterFromResults(ILanguage language, ref BrowserExtensionSearchResultsModel model)
        {
            BrowserExtensionSearchFilterModel searchFilterModel = new BrowserExtensionSearchFilterModel() { Language = language };

            #region Preload elem

            var results = model.Result.Results;
            var metadataTypeIdsResults = model.Result.Results.Select(r => r.MetadataTypeId).Distinct().ToList();

            #endregion

            // Load filter
            List<MetadataType> metadataTypesResults = this.MetadataTypeService.GetByIds(metadataTypeIdsResults);
            foreach (MetadataType metadataType in metadataTypesResults)
            {
                BrowserExtensionItemFilterModel metadataTypeFilterItem = new BrowserExtensionItemFilterModel(metadataType.Id.Value, metadataType.GetLabel(language));
                searchFilterModel.MetadataTypeFilters.Add(metadataTypeFilterItem);
            }
            searchFilterModel.MetadataTypeFilters = searchFilterModel.MetadataTypeFilters.OrderBy(d => d.ItemLabel).ToList();

            var domainIdResults = results.Select(r => r.DomainId).Distinct().ToList();
            foreach (var domainId in domainIdResults)
            {
                // One DomainService lookup per distinct domain id. A missing domain makes the
                // dereference below throw.
                Domain domain = this.DomainService.GetById(domainId, false, false);

                BrowserExtensionItemFilterModel domainFilterItem = new BrowserExtensionItemFilterModel(domain.Id.Value, domain.GetLabel(language));
                searchFilterModel.DomainFilters.Add(domainFilterItem);
            }
            searchFilterModel.DomainFilters = searchFilterModel.DomainFilters.OrderBy(d => d.ItemLabel).ToList();

            var metadataInstanceIdsResult = results.Select(r => r.MetadataInstanceId).Distinct().ToList();
            // Tags are found through their assignments to the result instances. A tag assigned to
            // several results appears once because of the Distinct on TagId.
            List<TagAssignment> tags = this.TagAssignmentService.GetByMetadataIds(metadataInstanceIdsResult);
            var tagIds = tags.Select(ta => ta.TagId.Value).Distinct().ToList();
            List<Tag> tagsResult = this.TagService.GetByIds(tagIds);
            foreach (Tag tag in tagsResult)
            {
                BrowserExtensionItemFilterModel tagFilterItem = new BrowserExtensionItemFilterModel(tag.Id.Value, tag.GetLabel(language));
                searchFilterModel.TagsFilters.Add(tagFilterItem);
            }
            searchFilterModel.TagsFilters = searchFilterModel.TagsFilters.OrderBy(d => d.ItemLabel).ToList();

            // Save in model
            model.Filters = searchFilterModel;
        }

        /// <summary>
        /// Turns loaded instances into result items in input order. The same values dictionary is
        /// passed by ref to every LoadFromMetadataInstance call, so anything one call stores in it
        /// is visible to later calls.
        /// </summary>
        private List<BrowserExtensionSearchResultItemModel> LoadSearchResultsFromMetadataInstance(List<MetadataInstance> metadataInstances, ILanguage language)
        {
            List<BrowserExtensionSearchResultItemModel> result = new List<BrowserExtensionSearchResultItemModel>();
            Dictionary<long, string> values = new Dictionary<long, string>();
            foreach (MetadataInstance metadataInstance in metadataInstances)
            {
                BrowserExtensionSearchResultItemModel model = new BrowserExtensionSearchResultItemModel(this._fieldValueEvaluator, this._hostingHelper, this._browserExtensionService);
                model.LoadFromMetadataInstance(metadataInstance, language, MetadataTypePictureService, ref values);

                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// Lazily yields each result that has a field containing every word in wordsToCheck as a
        /// whole word, ignoring case, with the field's diacritics removed first. A result with two
        /// such fields is yielded twice.
        /// </summary>
        private IEnumerable<FilterableMetadataResult> CheckAllWordsForFullTextResult(List<string> wordsToCheck, SearchMetadataInstancesList fullTextSearchResult)
        {
            // With "sales" the pattern becomes "(\b|\s|^)sales(\b|\s|$)". Regex.Escape below makes
            // characters such as "+" or "." in a word match literally.
            string patternFormat = "(\\b|\\s|^){0}(\\b|\\s|$)";

            foreach (FilterableMetadataResult result in fullTextSearchResult.Results)
            {
                foreach (FullTextSearchMetadataInstanceFieldResult field in result.FieldsResult)
                {
                    var addResult = true;
                    foreach (string word in wordsToCheck)
                    {
                        string escapedWord = Regex.Escape(word);

                        // The field's computed value is accent-stripped to match the search words,
                        // which were accent-stripped before splitting.
                        if (!Regex.IsMatch(StringTools.RemoveDiacritics(field.FullTextComputedValue), string.Format(patternFormat, escapedWord), RegexOptions.IgnoreCase))
                        {
                            addResult = false;
                            break;
                        }
                    }

                    if (addResult)
                    {
                        yield return result;
                    }
                }
            }
        }

        #endregion

        #region URL Detection

        /// <summary>
        /// Return if url detection by the browser extension is enabled.
        /// </summary>
        private bool IsUrlDetectionEnabled(string? currentUrl)
        {
            // An empty URL, a missing setting, or a setting with no matching entry all disable
            // detection.
            if(!string.IsNullOrEmpty(currentUrl))
            {
                var settingValue = this.ApplicationSettingService.GetSettingValue("App_BrowserExtension_UrlDetection", true);
                if(!string.IsNullOrEmpty(settingValue))
                {
                    // The setting is a JSON array of objects with a UrlBase property.
                    // System.Text.Json matches property names case-sensitively by default, so
                    // entries must use "UrlBase" exactly. Invalid JSON throws, and GetHomePage
                    // answers 500.
                    var urlDetections = JsonSerializer.Deserialize<List<BrowserExtensionUrlDetection>>(settingValue);
                    return urlDetections.Any(u => currentUrl.StartsWith(u.UrlBase));
                }
            }

            return false;
        }

        #endregion

        #region Preparation

        /// <summary>
        /// Reads the numeric language id from the LanguageId request header and loads that
        /// language. A missing or empty header gives 400 with "Missing LanguageId value". A
        /// non-numeric value makes long.Parse throw, which the calling action turns into 500.
        /// </summary>
        private CheckLanguageResult GetLanguageForUser()
        {
            var result = new CheckLanguageResult();

            StringValues requestLanguageId = Request.Headers["LanguageId"];
            // StringValues converts to a string by joining several values with commas. A header
            // sent twice is therefore not empty, but then fails long.Parse.
            if(string.IsNullOrEmpty(requestLanguageId))
            {
                result.CodeResponse = HttpStatusCode.BadRequest;
                result.Messages.Add("Missing LanguageId value");
            }
            if(result.CodeResponse != HttpStatusCode.BadRequest)
            {
                long languageIdValue = long.Parse(requestLanguageId);

                // If GetById yields null for an unknown id, reading language.Id throws and the
                // action answers 500 instead of 400.
                Language language = this.LanguageService.GetById(languageIdValue, false);
                result.Language = language;
                result.LanguageId = language.Id;

                result.CodeResponse = HttpStatusCode.OK;
            }

            return result;
        }

        #endregion

        #endregion

        #endregion
    }
}
