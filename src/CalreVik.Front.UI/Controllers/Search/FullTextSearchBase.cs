/*
 * Serves full-text metadata search pages: a full page model for a new search, a tab view built
 * from a keyword search (and, when the AI module is active, an AI search merged in), and then
 * filtering, suggestion results and paged tab content. The merged result list is kept in session
 * under ResultSessionKey, and every later call reads it from there, so MetadataSearchResultsBase
 * must run before the filter, suggestion and tab methods. Each new search writes a fresh search
 * key to session. Suggestions are stored only when the search key they were computed with still
 * matches that session key. Per-tab lists are cached under ResultForTabSessionKey plus the tab
 * header, and are cleared whenever the main list changes.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Collections.AISearch;
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FullTextSearch;
using CalreVik.Framework.Search;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Models.Result;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.Front.UI.Controllers.Search
{
	/// <summary>
	/// Derived controllers override the session keys, label, result view and tracking context, so
	/// the same search flow can keep separate session state per controller.
	/// </summary>
	public class FullTextSearchBase : SearchControllerBase
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Holds the key of the latest search; suggestion requests compare against it to discard
		/// results of a superseded search.
		/// </summary>
		protected string SearchKey { get; } = SessionKeys.FullTextSearchKey;
		protected virtual string ResultSessionKey { get; } = SessionKeys.FullTextMetadataSearchResult;
		protected virtual string ResultForTabSessionKey { get; } = SessionKeys.FullTextMetadataSearchResultForTab;
		protected virtual string ResultForSuggestionSessionKey { get; } = SessionKeys.FullTextMetadataSearchSuggestionResult;
		protected virtual string ControllerLabel { get; }
		protected virtual ResultViewEnum ResultView { get; }
		protected virtual string Context { get; }
		/// <summary>
		/// Switches the marketplace behaviour: sort rules in OrderResults, the field context passed
		/// to the search service, and search bar options.
		/// </summary>
		private bool IsMarketplace => ResultView == ResultViewEnum.ImplicitMetadataMarketplace;

		public FullTextSearchBase(IFieldValueEvaluator fieldValueEvaluator)
			: base(fieldValueEvaluator)
		{
		}

		/// <summary>
		/// Builds only the hero-mode full page model for a new search; no search runs here, and
		/// filters are flagged for reload.
		/// </summary>
		protected IActionResult MetadataSearchByContentBase(string content, bool isSearchMoreAction = false)
		{
			var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);
			var queryModel = new ElementResultViewModel(ContextAccessor)
			{
				MetadataSearchText = content,
				MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(content),
				AreaLabel = string.Empty,
				ActionLabel = "MetadataSearchResults",
				ControllerLabel = ControllerLabel,
				IsNewSearch = true,
				ReloadFilters = true,
				DisplayingHelp = true,
				ResultView = ResultView,
				IsSearchMoreAction = isSearchMoreAction,
				DisplayingRightMenu = true,
				RightMenuContext = RightMenuContextMenu.TopOfResult,
				IsMarketplaceSearchBar = this.IsMarketplace,
				DisplayingAdvancedSearchButton = !this.IsMarketplace,
				AISearchEnabled= AiSearchModuleIsActivate(),
				HideCollapseButton = !this.IsMarketplace,
				SearchBarDisplayMode = SearchBarDisplayModeEnum.Hero
			};

			// Action tracking is recorded only for an initial search, not for a "search more"
			// request on an existing one.
			if (!isSearchMoreAction)
			{				
				queryModel.ActiveActionTracking = true;
				queryModel.ActionTrackingContext = Context;
				queryModel.SearchContentActionTracking = content;
			}

			// DefineActiveMenu receives the model by ref and may adjust it before rendering.
			this.DefineActiveMenu(ref queryModel);

			return View("~/Views/Search/FullText/MetadataFullTextGuidedSearchResult.cshtml", queryModel);
		}

		/// <summary>
		/// Re-applies the posted filters to the result list stored in session, orders it, and
		/// computes the group labels used as tab headers for the tab view.
		/// </summary>
		public IActionResult GetFilteredSearchResultBase(FilterResultViewModel postedData)
		{
			var queryModel = new ElementResultViewModel(ContextAccessor)
			{
				MetadataSearchText = ProtectedMetadataFullTextSearch(postedData.Text, false),
				MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(postedData.Text),
				GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters"),
				AreaLabel = string.Empty,
				ActionLabel = "MetadataSearchResults",
				ControllerLabel = ControllerLabel,
				IsNewSearch = false,
				IsSearchMoreAction = postedData.IsSearchMoreAction,
				DisplayingHelp = true,
				MenuKey = postedData.MenuKey,
				ResultView = ResultView,
				IsMarketplaceSearchBar = this.IsMarketplace,
				DisplayingAdvancedSearchButton = !this.IsMarketplace,
				FilterType = postedData.FilterType,
				FilterId = postedData.FilterId,
				FilterLabel = postedData.FilterLabel,
				AISearchEnabled = postedData.AISearchEnabled
			};

			// Tags, domains and metadata type lists are enumerated without null checks, so they
			// must be posted; ranking and technology lists may be null.
			var parameter = this.MetadataFilterService.GenerateMetadataFilterParameter(postedData.TagsFilter.ToList(), postedData.DomainsFilter.ToList(), postedData.MetadataTypesFilter.ToList(), postedData.RankingFilter?.ToList(), postedData.TechnologiesFilter?.ToList());
			// The object initializer above already called GetValueOrThrow on the same value, so a
			// missing grouping id throws there before this cast runs.
			var groupType = (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value;
			// ApplyFilterOnResultsAndUpdateModel reads the list saved under ResultSessionKey and
			// updates the model; OrderResults then gives the display order.
			queryModel.MetadataInstances = this.OrderResults(groupType, this.ApplyFilterOnResultsAndUpdateModel(this.ResultSessionKey, parameter, ref queryModel), postedData.IsSearchMoreAction);
			var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);
			var metadataTypeMainLabelFields = this.DefineFieldContext(rights.AllUserDomainRoleMetadataRights,false);

			queryModel.GroupByFilterEnumId = postedData.GroupByFilterEnumId.GetValueOrThrow("Impossible to read the MetadataGroupingTypesEnum into parameters");
			// In the DataMarketplace menu no group labels are computed from the results.
			if (queryModel.MenuKey != "DataMarketplace")
			{
				IOrderedEnumerable<IGrouping<string, FilterableMetadataResult>> filteredResults = this.PrepareSort(queryModel.MetadataInstances, groupType);
				queryModel.GroupsOfMetadatas = filteredResults.Select(glm => glm.Key).ToList();
			}

			// An "all results" label is put first when the displayed count does not exceed the
			// configured threshold; with threshold 50, 30 results add it and 80 do not.
			int defaultThreshold = this.ApplicationSettingHelperService.GetDefaultThresholdSearchResult();
			if (defaultThreshold >= queryModel.TotalResultDisplayedCount)
			{
				string allLabel = this.UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults");
				queryModel.GroupsOfMetadatas.Insert(0, allLabel);
			}

			queryModel.MetadataTypeMainLabelFields = metadataTypeMainLabelFields;
			// Escaping makes regex metacharacters in the search text match literally, so "a.b"
			// becomes "a\.b".
			queryModel.PatternExactMatch = Regex.Escape(queryModel.MetadataSearchText);

			// Per-tab lists cached from earlier filters would otherwise be served by
			// LoadContentForTabEndLessScrolling instead of the newly filtered list.
			ClearTabsContentSession(this.ResultForTabSessionKey);
			return PartialView("~/Views/Result/_TabElementResultView.cshtml", queryModel);
		}

		/// <summary>
		/// Collects the distinct metadata type ids the user can read and asks the search service
		/// for the fields to search per type. A readable right whose MetadataTypeId is null makes
		/// .Value throw.
		/// </summary>
		private Dictionary<long, List<long>> DefineFieldContext(List<DomainRoleMetadataRights> rightsUserAll, bool isSearchMoreAction)
		{
			var metadataTypeIds = rightsUserAll
				.Where(ru => ru.AllowRead)
				.Select(ru => ru.MetadataTypeId.Value)	
				.Distinct()
				.ToList();
			var metadataTypes = this.MetadataTypeService.GetByIds(metadataTypeIds);
			return MetadataInstanceFullTextSearchService.DefineMetadataFilterContentForField(metadataTypes, isSearchMoreAction, this.IsMarketplace);
		}

		/// <summary>
		/// A timeout is recognised only by the word "timeout" in the exception message, compared
		/// case-insensitively; any other error gets the generic error view.
		/// </summary>
		protected IActionResult LoadContentForTabBase(ElementResultTabItemViewModel postedData)
		{
			try
			{
				return PartialView("~/Views/Result/_ListViewElementResultView.cshtml", postedData);
			}
			catch (Exception ex)
			{
				Logger.Warn("Error full text search : " + ex.Message);
				if (ex.Message.ToLower().Contains("timeout") == true)
				{
					return PartialView("~/Views/Search/FullText/_FullTextTimeOut.cshtml", false);
				}
				else
				{
					return PartialView("~/Views/Search/FullText/_FullTextError.cshtml", false);
				}
			}
		}

		protected IActionResult GetRightsFiltersBaseForSearch(ElementResultViewModel postedData)
		{
			return this.GetRightsFiltersBase(postedData, this.ResultView);
		}

		/// <summary>
		/// Runs the search for a content string: the full-text search runs on the thread pool while
		/// the AI search, when used, runs alongside it. The merged list is saved in session, and
		/// the tab view model is loaded from it.
		/// </summary>
		protected IActionResult MetadataSearchResultsBase(string content, bool isSearchMoreAction)
		{
			var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);
			var queryModel = new ElementResultViewModel(ContextAccessor)
			{
				IsNewSearch = false,
				ReloadFilters = true,
				ResultView = ResultView,
				IsMarketplaceSearchBar = this.IsMarketplace,
				DisplayingAdvancedSearchButton = !this.IsMarketplace,
				MetadataSearchText = content,
				MetadataSearchTextProtected = ProtectedMetadataFullTextSearch(content),
				AISearchEnabled = AiSearchModuleIsActivate()
			};
			this.DefineActiveMenu(ref queryModel);

			// Null, empty or one-character content returns the empty tab view without searching;
			// for example "a" stops here.
			if (string.IsNullOrEmpty(content) || content.Length < 2)
			{
				return PartialView("~/Views/Result/_TabElementResultView.cshtml", queryModel);
			}

			var languageId = this.NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");

			List<DomainRoleMetadataRights> rightsForUser = GetRightsForUser(rights);
			var userDomainsRoles = rightsForUser.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
				.Select(drmr => new RoleAndDomain(this.RoleService, this.DomainService)
				{
					RoleId = drmr.RoleId,
					DomainId = drmr.DomainId
				}
				).ToList();
			Dictionary<long, List<long>> metadataTypeMainLabelFields = DefineFieldContext(rightsForUser, isSearchMoreAction);
			// The new key is stored in session before searching, so a suggestion request still
			// running for an older key will no longer match it.
			var searchKey = GenerateSearchKey();
			SearchMetadataInstancesList searchResultAI = null;
			// Started first so that the full-text search overlaps with the AI search below; both
			// are then waited on with .Result.
			var fullTextSearchTask = Task.Run(() => this.SearchFromContent(content, searchKey, languageId, userDomainsRoles, metadataTypeMainLabelFields,false));

			// AI results are skipped for "search more" requests and when the AI module is off;
			// searchResultAI then stays null and only full-text results are used.
			if (!isSearchMoreAction && AiSearchModuleIsActivate())
			{
				searchResultAI = Task.Run(() => this.GetAiSearchResult(content, languageId, rights)).Result;
				queryModel.DisplayAiSearchOnError = searchResultAI.SearchOnError;
			}

			SearchMetadataInstancesList fullTextSearchResult = fullTextSearchTask.Result;
			// Full-text results come first and DistinctBy keeps the first entry per MetadataId.
			// Full-text ids {1,2} and AI ids {2,3} give {1,2,3}, with id 2 taken from the
			// full-text result.
			var contentForSearch = searchResultAI?.Results != null ? fullTextSearchResult.Results.Union(searchResultAI?.Results).DistinctBy(m => m.MetadataId).ToList() : fullTextSearchResult.Results;

			// save datas in session
			this.ContextAccessor.SetElementInSession(ResultSessionKey, contentForSearch);

			this.LoadModelFormResult(contentForSearch, ref queryModel);
			queryModel.IsSearchMoreAction = isSearchMoreAction;
			queryModel.ContentTooSmall = content.Length < 2;
			ClearTabsContentSession(ResultForTabSessionKey);
			return PartialView("~/Views/Result/_TabElementResultView.cshtml", queryModel);
		}

		/// <summary>
		/// Maps each AI hit to a FilterableMetadataResult marked as both AI and suggestion, so
		/// OrderResults places it after non-suggestion results. The score is that of the first
		/// field value result.
		/// </summary>
		private SearchMetadataInstancesList GetAiSearchResult(string content, long languageId, INavigationRightsCache rights)
		{
			var searchResult = new SearchMetadataInstancesList() { SearchType = SearchTypeEnum.AiSearch };
			if (AiSearchModuleIsActivate())
			{				
				try
				{
					var searchResultAI = MetadataInstanceAiSearchService.GetByContent(content, languageId, rights, this.NavigationContextManager, IsMarketplace);
					foreach (var result in searchResultAI.Results)
					{
						var filterableMetadataResult = new FilterableMetadataResult()
						{
							MetadataId = result.Value.MetadataId,
							DomainId = result.Value.DomainId,
							MainLabel = result.Value.MainLabel,
							MetadataTypeId = result.Value.MetadataTypeId,
							MetadataCategoryId = result.Value.MetadataCategoryId,
							CreateDateInTool = result.Value.CreateDateInTool,
							LastUpdateDateInTool = result.Value.LastUpdateDateInTool,
							NumberOfViews = result.Value.NumberOfViews,
							TechnologyId = result.Value.TechnologyId,
							RankingId = result.Value.RankingId,
							RankingOrder = result.Value.RankingOrder,
							Score = result.Value.FieldValuesResult.First().Score,
							IsAiSearchResult = true,
							IsSuggestionResult = true
						};
						searchResult.Results.Add(filterableMetadataResult);
					}
				}
				catch (Exception)
				{
					// en cas d'erreur on aura juste un écran différent sur les résutlats.
					searchResult.SearchOnError = true;
				}
			}
			return searchResult;
		}

		/// <summary>
		/// Merges the suggestion list stored in session into the main result list and renders the
		/// tab view from the merged list. When no suggestions were stored, it returns JSON with
		/// suggestions set to false.
		/// </summary>
		protected IActionResult DisplayMetadataSearchSuggestionResultsBase(ResultViewEnum resultView)
		{
			if (this.ContextAccessor.KeyExistsInSession(this.ResultForSuggestionSessionKey))
			{
				var commonResult = this.ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(this.ResultForSuggestionSessionKey);
				var searchResult = this.ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(this.ResultSessionKey);

				// Ids present in both lists are removed from the suggestions. With main {1,2} and
				// suggestions {2,5}, only 5 is appended.
				var fullTextCommonMetadataIdResult = searchResult.Select(fter => fter.MetadataId).Intersect(commonResult.Select(ftsr => ftsr.MetadataId)).ToList();
				var suggestionResult = commonResult.Where(ftsr => !fullTextCommonMetadataIdResult.Contains(ftsr.MetadataId)).ToList();

				// The main list in session is overwritten, so later filtering and tab loading
				// include the appended suggestions.
				searchResult.AddRange(suggestionResult);
				this.ContextAccessor.SetElementInSession(this.ResultSessionKey, searchResult);

				var queryModel = new ElementResultViewModel(ContextAccessor)
				{
					IsNewSearch = false,
					ReloadFilters = true,
					ResultView = resultView
				};
				var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);

				this.DefineActiveMenu(ref queryModel);

				// LoadModelFormResult
				this.LoadModelFormResult(searchResult, ref queryModel);
				ClearTabsContentSession(this.ResultForTabSessionKey);
				return PartialView("~/Views/Result/_TabElementResultView.cshtml", queryModel);
			}

			Logger.Warn("FullTextMetadataSearchSuggestionResult does not exists in ContextAccessor");
			return new JsonResult(new { suggestions = false});
		}

		/// <summary>
		/// Flags the first non-suggestion result as IsFirstExactMatch and the first suggestion
		/// result as IsFirstNotExactMatch. In [exact, exact, suggestion, suggestion], items 0 and 2
		/// are flagged. The flag names used as guards are crossed relative to the property each one
		/// protects.
		/// </summary>
		private void PopulateExactMatchInformations(ref List<FilterableMetadataResult> fullTextResult)
		{
			bool firstExactReaffect = false; 
			bool firstNotExactReaffect = false;

			foreach (FilterableMetadataResult resultFullText in fullTextResult)
			{
				if (!firstNotExactReaffect && !resultFullText.IsSuggestionResult)
				{
					// Cas (first exact) C'était les premiers résultats, ils étaient affichés de base, on les réaffiche pour apporter des informations
					resultFullText.IsFirstExactMatch = true;
					firstNotExactReaffect = true;
				}
				else if (!firstExactReaffect && resultFullText.IsSuggestionResult) // Cas (first not exact), il y avait des résultats exact avant about suggestion
				{
					// On met à jour le premier étant suggestionResult (résultat non exact)
					resultFullText.IsFirstNotExactMatch = true;
					firstExactReaffect = true;
				}
			}
		}

		/// <summary>
		/// Runs the search in suggestion mode under the current session search key and drops ids
		/// already in the main result. The remaining results are flagged as suggestions and stored
		/// for DisplayMetadataSearchSuggestionResultsBase. The returned JSON carries their count.
		/// </summary>
		protected IActionResult MetadataSearchSuggestionResultsBase(string content, bool isSearchMoreAction)
		{
			if (string.IsNullOrEmpty(content) || content.Length < 2)
			{
				return new JsonResult(new { suggestions = false });
			}

			var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);

			var languageId = this.NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");

			List<DomainRoleMetadataRights> rightsForUser = GetRightsForUser(rights);
			var userDomainsRoles = rightsForUser
				.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
				.Select(drmr => new RoleAndDomain(this.RoleService, this.DomainService)
				{
					RoleId = drmr.RoleId,
					DomainId = drmr.DomainId
				}).ToList();

			Dictionary<long, List<long>> metadataTypeMainLabelFields = DefineFieldContext(rightsForUser, isSearchMoreAction);
			// Reuses the key of the running search instead of generating a new one.
			var searchKey = ContextAccessor.GetElementInSession<string>(SearchKey);
			var fullTextSearchResult = this.SearchFromContent(content, searchKey, languageId, userDomainsRoles, metadataTypeMainLabelFields, true);

			// Supprime les valeurs communes
			var searchOngoing = ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(ResultSessionKey);
			var fullTextCommonMetadataIdResult = searchOngoing.Select(fter => fter.MetadataId).Intersect(fullTextSearchResult.Results.Select(ftsr => ftsr.MetadataId)).ToList();
			var suggestionResult = fullTextSearchResult.Results.Where(ftsr => !fullTextCommonMetadataIdResult.Contains(ftsr.MetadataId)).ToList();

			// Save datas in session
			if (suggestionResult.Any())
			{
				suggestionResult.Each(r => r.IsSuggestionResult = true);

				// The session key is read again after the search. If a newer search replaced it
				// meanwhile, the keys differ and these suggestions are not stored.
				var searchKeyCommon = ContextAccessor.GetElementInSession<string>(SearchKey);
				if (searchKeyCommon == fullTextSearchResult.SearchKey)
				{
					ContextAccessor.SetElementInSession(ResultForSuggestionSessionKey, suggestionResult);
				}
			}

			ClearTabsContentSession(ResultForTabSessionKey);
			// The count is returned even when the suggestions were not stored because of a key
			// mismatch.
			return new JsonResult(new { suggestions = true, value = suggestionResult.Count });
		}

		/// <summary>
		/// Keeps only rights for the roles currently selected in the navigation context; a right
		/// with a null RoleId throws.
		/// </summary>
		protected virtual List<DomainRoleMetadataRights> GetRightsForUser(INavigationRightsCache rights)
		{
			var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
			var rightsForUser = rights.AllUserDomainRoleMetadataRights.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow())).ToList();
			return rightsForUser;
		}


		/// <summary>
		/// Lazily yields each result that has at least one field containing every secondary word;
		/// after the first matching field it moves to the next result, so a result is yielded at
		/// most once.
		/// </summary>
		private IEnumerable<FilterableMetadataResult> CheckAllWordsForResult(List<string> wordsToCheck, SearchMetadataInstancesList fullTextSearchResult, bool forSuggestion)
		{
			// Suggestion mode only requires a word start, so it matches prefixes; generic mode
			// also requires a word end. For the word "data", "Database" passes in suggestion mode
			// and fails in generic mode.
			var patternFormat = forSuggestion ? "(\\b|\\s|^){0}" : "(\\b|\\s|^){0}(\\b|\\s|$)";

			foreach (var result in fullTextSearchResult.Results)
			{
				foreach (FullTextSearchMetadataInstanceFieldResult fieldResult in result.FieldsResult)
				{
					var allWordAreInResult = true;
					foreach (string word in wordsToCheck)
					{
						string wordEscaped = Regex.Escape(word);
						// Field values lose their diacritics here; the words were already stripped
						// in SearchFromContent, so "café" and "cafe" compare equal.
						if (!Regex.IsMatch(fieldResult.FullTextComputedValue.RemoveDiacritics(), string.Format(patternFormat, wordEscaped), RegexOptions.IgnoreCase))
						{
							allWordAreInResult = false;
							break;
						}
					}

					if (allWordAreInResult)
					{
						yield return result;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Splits the diacritic-free content on whitespace and sends the longest word to the search
		/// service; the other words are then checked against the returned fields. "sales data
		/// europe" searches "europe" and checks "sales" and "data".
		/// </summary>
		private SearchMetadataInstancesList SearchFromContent(string content, string searchKey, long languageId, List<RoleAndDomain> userDomainsRoles, Dictionary<long, List<long>> metadataTypeMainLabelFields, bool forSuggestion)
		{
			var contentWithoutDiacritics = content.RemoveDiacritics();
			// OrderByDescending is stable, so words of equal length keep their typed order and the
			// first of them becomes the principal keyword.
			var keywords = contentWithoutDiacritics.Split().OrderByDescending(w => w.Length).ToList();
			var principalKeyword = keywords[0];
			var wordsToCheck = keywords.Skip(1).ToList();

			var allowedStates = this.WorkflowEngine.GetAllowedState(this.NavigationContextManager.User).ToList();
			Logger.Debug("Start Searching by content from the metadata full text search service");
			var searchResult = this.MetadataInstanceFullTextSearchService.GetByContent(principalKeyword, languageId, userDomainsRoles, searchKey, allowedStates, forSuggestion ? SearchModeEnum.Suggestions : SearchModeEnum.Generic, ExactPhraseModeEnum.NotChecked, InclusiveSearchModeEnum.NotChecked, metadataTypeMainLabelFields, null, false, null, IsMarketplace, contentWithoutDiacritics);
			Logger.Debug("End Searching by content from the metadata full text search service");

			// The word check is skipped for a single word and when the service reports the content
			// as too small.
			if (!searchResult.ContentTooSmall && wordsToCheck.Count > 0)
			{
				searchResult.Results = this.CheckAllWordsForResult(wordsToCheck, searchResult, forSuggestion).ToList();
			}

			return searchResult;
		}

		/// <summary>
		/// Serves one page of a tab. The tab's list is cached in session under
		/// ResultForTabSessionKey plus the header; on the first request it is built by filtering
		/// the main list from session. The "all" tab takes the whole ordered list, and other tabs
		/// take the group whose key equals the header.
		/// </summary>
		private DataSourceResult LoadContentForTabEndLessScrolling(DataSourceRequest request, ElementResultTabItemViewModel postedData, out List<long> metadataIds)
		{
			var searchResultKey = ResultForTabSessionKey + postedData.Header;
			List<FilterableMetadataResult> searchResult = new List<FilterableMetadataResult>();
			if (ContextAccessor.KeyExistsInSession(searchResultKey))
			{
				searchResult = ContextAccessor.GetElementInSession<List<FilterableMetadataResult>>(searchResultKey);
			}
			else
			{
				var parameter = MetadataFilterService.GenerateMetadataFilterParameter(postedData.TagIds, postedData.DomainIds, postedData.MetadataTypeIds, postedData.RankingIds, postedData.TechnologyIds);

				var searchResultOld = ApplyFilterOnResults(ResultSessionKey, parameter);
				var rights = this.ActiveUserRightsProvider.GetNavigationRights(false);
				var evaluator = GetService<IFieldValueEvaluator>();
				
				evaluator.SetContext(MetadataConsultationModes.ReadOnly, new UserRights(rights), NavigationContextManager.User);

				var group = (MetadataGroupingTypesEnum)postedData.GroupByFilterEnumId.Value;

				if (postedData.IsForAll)
				{
					searchResult = OrderResults(group, searchResultOld, postedData.IsSearchMoreAction);
				}
				else
				{
					var filteredResults = this.PrepareSort(searchResultOld, group);

					searchResult = filteredResults.FirstOrDefault(g => g.Key == postedData.Header).ToList();
				}
				PopulateExactMatchInformations(ref searchResult);
				ContextAccessor.SetElementInSession(searchResultKey, searchResult);
			}
			// The same request is applied twice, once projecting ids and once on the full items,
			// so both produce the same page. The ids drive the batch database load in
			// LoadingModelsForListViewPage.
			metadataIds = searchResult.ToDataSourceResult(request, data => data.MetadataId).Data.ToDynamicList<long>();
			return searchResult.ToDataSourceResult(request);
		}

		/// <summary>
		/// Loads the page, fetches the metadata for the page ids from the database in one call, and
		/// fills each displayed result. The content field cache is shared across the items of this
		/// page.
		/// </summary>
		protected DataSourceResult LoadingModelsForListViewPage(DataSourceRequest request, ElementResultTabItemViewModel postedData)
		{
			var rights = UserSecurityService.GetUserRights(NavigationContextManager.User);
			FieldValueEvaluator.SetContext(MetadataConsultationModes.ReadOnly, rights, NavigationContextManager.User);
			Dictionary<long, string> contentFieldsCacheForThisTab = new Dictionary<long, string>();

			var result = LoadContentForTabEndLessScrolling(request, postedData, out List<long> metadataIds);

			var metadataDictionary = MetadataInstanceService.GetByIdsFromDataBase(metadataIds).ToDictionary(m => m.Id.Value);

			foreach (FilterableMetadataResult resultToDisplay in result.Data)
			{
				this.LoadMetadataModel(resultToDisplay, metadataDictionary);

				var metadataType = MetadataTypeService.GetById(resultToDisplay.MetadataTypeId);
				this.UpdateFilterableMetadataResult(resultToDisplay, metadataType, ref contentFieldsCacheForThisTab);

			}

			return result;
		}

		private void LoadMetadataModel(FilterableMetadataResult result, Dictionary<long, MetadataInstance> metadataDictionary)
		{
			// Every paged id must come back from GetByIdsFromDataBase; a missing one makes the
			// indexer throw KeyNotFoundException.
			var metadata = metadataDictionary[result.MetadataId];
			result.Load(metadata, result);
		}

		/// <summary>
		/// Non-suggestion results always come first, because false sorts before true. Outside the
		/// marketplace, results are then ordered by score descending and then by label. In the
		/// marketplace the grouping type picks the key, with RankingOrder and then MainLabel as
		/// tie-breakers.
		/// </summary>
		private List<FilterableMetadataResult> OrderResults(MetadataGroupingTypesEnum groupType, List<FilterableMetadataResult> contentForSearch, bool isSearchMoreAction)
		{
			Func<FilterableMetadataResult, object> baseSort;
			IOrderedEnumerable<FilterableMetadataResult> orderedSort = contentForSearch.OrderBy(r => r.IsSuggestionResult);
			bool shouldOrderByNull = false;
			if (this.IsMarketplace)
			{
				switch (groupType)
				{
					case MetadataGroupingTypesEnum.CreationDate:
						baseSort = m => m.CreateDateInTool;
						break;
					case MetadataGroupingTypesEnum.LastUpdateDateInTool:
						baseSort = m => m.LastUpdateDateInTool;
						break;
					case MetadataGroupingTypesEnum.NumberOfViews:
						baseSort = m => m.NumberOfViews;
						break;
					case MetadataGroupingTypesEnum.FullTextSearchResultRelevance:
						baseSort = m => m.Score;
						break;
					case MetadataGroupingTypesEnum.Ranking:
						baseSort = m => m.RankingOrder;
						shouldOrderByNull = true;
						break;
					case MetadataGroupingTypesEnum.MetadataName:
						baseSort = m => m.MainLabel;
						shouldOrderByNull = true;
						break; 
					// Unlisted grouping types return here: score descending when the AI module is
					// active, otherwise ranking order ascending, then label.
					default:
						Func<IOrderedEnumerable<FilterableMetadataResult>, IOrderedEnumerable<FilterableMetadataResult>> orderBy =
										this.AiSearchModuleIsActivate() ?
											(IOrderedEnumerable<FilterableMetadataResult> list) => { return list.ThenByDescending(m => m.Score); } :
											(IOrderedEnumerable<FilterableMetadataResult> list) => { return list.ThenBy(m => m.RankingOrder); };
						return orderBy(orderedSort).ThenBy(m => m.MainLabel).ToList();
				}
			}
			else
			{
				baseSort = m => m.Score;
			}

			IOrderedEnumerable<FilterableMetadataResult> nextSort;

			if (shouldOrderByNull)
			{
				// Sorting on "key is null" first puts null keys last: ranking orders [2, null, 1]
				// come out as 1, 2, null.
				nextSort = orderedSort.ThenBy(r => baseSort(r) == null).ThenBy(baseSort);
			}
			else
			{
				// Dates, view counts and scores sort descending, so the newest, most viewed or
				// highest scored result comes first.
				nextSort = orderedSort.ThenByDescending(baseSort);
			}

			if(this.IsMarketplace)
			{				
				nextSort = nextSort.ThenBy(r => r.RankingOrder);
			}
            
            nextSort = nextSort.ThenBy(r => r.MainLabel);            
			return nextSort.ToList();
		}

		/// <summary>
		/// Builds a key from ten random characters and the local time to a ten-thousandth of a
		/// second. Storing it overwrites the previous key, which makes pending suggestion results
		/// of the previous search unusable.
		/// </summary>
		protected string GenerateSearchKey()
		{
			var timeString = DateTime.Now.ToString("yyMMdd.HHmmss.ffff");
			var search = $"{StringGenerationTools.GenerateRandomString(10)}.{timeString}";
			this.ContextAccessor.SetElementInSession(SearchKey, search);
			return search;
		}

		/// <summary>
		/// Uses the same case-insensitive "timeout" message check as LoadContentForTabBase to
		/// choose between the timeout view and the generic error view.
		/// </summary>
		protected IActionResult ReturnFullTextSearchPageError(Exception ex)
		{
			Logger.Warn("Error full text search : " + ex.Message);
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
}
