/*
 * Runs keyword searches over metadata instances through the full-text service, both for the
 * general search and for autocomplete. The public entry points turn role/domain pairs,
 * metadata-type field maps and workflow state maps into filter lists and pack them into one
 * FullTextSearchListParameters object. The private Search method sends that object to the
 * full-text service and may build a regex for case-sensitive matching. It then loads the first
 * returned table into a SearchMetadataInstancesList and stores the serialized parameters with it.
 * Autocomplete limits the search to the main label fields of metadata types in the family named
 * Functional, then narrows the hits by comparing each hit's first field value with the typed
 * content.
 */
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.FullText;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Abstractions.Search;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.FullTextSearch;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.FullText
{
    /// <summary>
    /// Holds only the injected services, so an instance keeps no per-search state between calls.
    /// </summary>
    public class MetadataInstanceFullTextSearchService : MetadataInstanceSearchServiceBase,
        IMetadataInstanceFullTextSearchService
    {
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IFieldService _fieldService;
        private readonly IFullTextService _fullTextService;
        private readonly IMetadataFamilyService _metadataFamilyService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        public MetadataInstanceFullTextSearchService(IMetadataInstanceService metadataInstanceService,
            IMetadataTypeService metadataTypeService,
            IFieldService fieldService,
            IFullTextService fullTextService,
            IMetadataFamilyService metadataFamilyService,
            IApplicationSettingHelperService applicationSettingHelperService)
        {
            _metadataInstanceService = metadataInstanceService;
            _metadataTypeService = metadataTypeService;
            _fieldService = fieldService;
            _fullTextService = fullTextService;
            _metadataFamilyService = metadataFamilyService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        #region Public methods

        /// <summary>
        /// Returns an empty keyword result when the caller has no role/domain pairs. It returns a
        /// result flagged ContentTooSmall when the text is under two characters, e.g. "a". Both
        /// cases return before any service is called. searchedText must not be null, since its
        /// Length is read. Otherwise it builds the parameters and hands them to Search.
        /// </summary>
        public SearchMetadataInstancesList GetByContent(string searchedText,
        long languageId,
        List<RoleAndDomain> rolesByDomain,
        string searchKey,
        List<long> allowedStateIds,
        SearchModeEnum searchMode = SearchModeEnum.NotDefined,
        ExactPhraseModeEnum exactPhraseMode = ExactPhraseModeEnum.NotDefined,
        InclusiveSearchModeEnum inclusiveSearchMode =
            InclusiveSearchModeEnum.NotDefined,
        Dictionary<long, List<long>> metadataTypes = null,
        Dictionary<long, List<long>> workflowStates = null,
        bool checkCaseSensitive = false,
        List<long> metadataIds = null, bool forDataMarketplace = false, string typedText = null)
        {
            try
            {
                if (!rolesByDomain.Any())
                {
                    return new SearchMetadataInstancesList { SearchType = Framework.Search.SearchTypeEnum.Keyword };
                }

                if (searchedText.Length < 2)
                {
                    return new SearchMetadataInstancesList { ContentTooSmall = true, SearchType = Framework.Search.SearchTypeEnum.Keyword };
                }

                bool isUrlSearched = Uri.IsWellFormedUriString(searchedText, UriKind.Absolute);
                string searchedTextFormatted = isUrlSearched ? searchedText : CleanSearchContent(searchedText);

                //3) filter Security


                List<SecurityFilter> securityFilter = DefineRolesDomains(rolesByDomain);

                //4) filter metadataType
                List<FullTextMetadataTypeFilter> metadataTypeFilters =
                    metadataTypes == null || !metadataTypes.Any() ? null : DefineMetadataFilter(metadataTypes);

                //5) filter workflow 
                List<FullTextWorkflowFilter> workflowFilters =
                    workflowStates == null || !workflowStates.Any() ? null : DefineWorkflowFilter(workflowStates);

                // The marketplace history day count is read on every call, whether or not
                // forDataMarketplace is set, and is always passed on as NumberOfHistoryDay.
                int numberOfDays = _applicationSettingHelperService.GetDataMarketplaceHistoryDaysForStatistics();

                // TypedText falls back to the formatted search text when no typed text is given. A
                // null or empty metadataTypes or workflowStates map gives a null filter rather
                // than an empty list. metadataIds is passed through as given, null included.
                var parameters = new FullTextSearchListParameters
                {
                    SearchString = searchedTextFormatted,
                    TypedText = typedText ?? searchedTextFormatted,
                    LanguageId = languageId,
                    SecurityFilter = securityFilter,
                    MetadataTypeFilter = metadataTypeFilters,
                    MetadataFilter = metadataIds,
                    WorkflowFilter = workflowFilters,
                    SearchMode = searchMode,
                    ExactPhrase = exactPhraseMode,
                    Inclusive = inclusiveSearchMode,
                    IsUrlSearch = isUrlSearched,
                    NumberOfHistoryDay = numberOfDays,
                    IsDataMarketplaceSearch = forDataMarketplace
                };

                return this.Search(parameters, checkCaseSensitive, searchKey, allowedStateIds, forDataMarketplace);
            }
            catch(Exception ex)
            {
                // Rethrows as a plain Exception that carries only the original message, so callers
                // see neither the original exception type nor an inner exception.
                throw new Exception(ex.Message); 
            }   
        }

        /// <summary>
        /// Unlike GetByContent, this does not return early on an empty role list or short content.
        /// It searches with no workflow filter and never in exact-phrase mode. LinkedData requests
        /// match any word, and every other origin matches all words. The ids of the remaining hits
        /// are reloaded from the database as full MetadataInstance objects.
        /// </summary>
        public List<MetadataInstance> GetByContentForAutoComplete(string content, long languageId,
        List<RoleAndDomain> rolesByDomain, AutoCompleteOriginRequestEnum originRequestEnum, List<long> allowedStateIds)
        {
            try
            {
                //1) On défini les roles les domaines associés qui ont accès au recherche par contenu
                List<SecurityFilter> securityFilter = DefineRolesDomains(rolesByDomain);

                //2) On défini le filtre de type de métadonnées
                List<FullTextMetadataTypeFilter> metadataTypeFilters = DefineMetadataFilterForAutoComplete();

                //2) On défini le mot rechercher
                string searchedTextFormatted = CleanSearchContent(content);

                var parameters = new FullTextSearchListParameters
                {
                    SearchString = searchedTextFormatted,
                    LanguageId = languageId,
                    SecurityFilter = securityFilter,
                    MetadataTypeFilter = metadataTypeFilters,
                    WorkflowFilter = null,
                    SearchMode = originRequestEnum == AutoCompleteOriginRequestEnum.LinkedData
                        ? SearchModeEnum.Any
                        : SearchModeEnum.All,
                    ExactPhrase = ExactPhraseModeEnum.NotExactPhrase,
                    Inclusive = InclusiveSearchModeEnum.NotDefined
                };

                //4) On effectue la recherche relevante
                var resultSearchMetadataInstanceSearch = Search(parameters, false, String.Empty, allowedStateIds, false);

                //5) On formatte les résultats pour l'autocomplétion
                switch (originRequestEnum)
                {
                    // LinkedData keeps hits whose first result field value starts with the raw,
                    // uncleaned content. The string StartsWith used here is case- and
                    // culture-sensitive, so "Cust" keeps "Customer" but not "customer".
                    case AutoCompleteOriginRequestEnum.LinkedData:
                        resultSearchMetadataInstanceSearch.Results = resultSearchMetadataInstanceSearch.Results
                            .Where(r => r.FieldsResult.First().FullTextComputedValue.StartsWith(content)).ToList();

                        break;
                    // FindMore keeps only hits whose trimmed first field value equals the content
                    // exactly. Any other origin leaves the results unfiltered.
                    case AutoCompleteOriginRequestEnum.FindMore:
                        resultSearchMetadataInstanceSearch.Results = resultSearchMetadataInstanceSearch.Results
                            .Where(r => r.FieldsResult.First().FullTextComputedValue.Trim() == content).ToList();
                        break;
                }


                //6) construction des résultats
                return _metadataInstanceService.GetByIdsFromDataBase(resultSearchMetadataInstanceSearch.Results
                    .Select(r => r.MetadataId).ToList(), true);
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message); 
            }   
        }

        #endregion

        #region private methods

        /// <summary>
        /// Shared by both public entry points. The case-sensitivity regex is built from
        /// parameters.SearchString, so it sees the cleaned text rather than the raw input.
        /// </summary>
        private SearchMetadataInstancesList Search(FullTextSearchListParameters parameters, bool checkCaseSensitive, string searchKey, List<long> allowedStateIds, bool forDataMarketplace)
        {
            try
            {
                //1)application fullTextSearch
                DataTableCollection searchResult = _fullTextService.Search(parameters);

                //2) check case sensitive value
                var contentToSearchSensitive = checkCaseSensitive
                    ? DefineRegexCaseSensitive(parameters.SearchString, parameters.ExactPhrase, parameters.Inclusive)
                    : null;

                //5) session list for management
                SearchMetadataInstancesList searchResults = new SearchMetadataInstancesList
                {
                    SearchType = Framework.Search.SearchTypeEnum.Keyword
                };

                // Only the first DataTable of the returned collection is read. All of its rows and
                // its column set go to LoadResults, along with the optional regex, the language,
                // the allowed state ids and the marketplace flag.
                searchResults.LoadResults(searchResult[0].Select(),
                                          searchResult[0].Columns,
                                          contentToSearchSensitive,
                                          checkCaseSensitive,
                                          parameters.LanguageId,
                                          allowedStateIds, forDataMarketplace);

                //set search parameters for pagination
                searchResults.SearchContentParameters = JsonConvert.SerializeObject(parameters); ;
                // searchKey is stored as given; autocomplete passes an empty string here.
                searchResults.SearchKey = searchKey;
                return searchResults;
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message); 
            }
        }

        /// <summary>
        /// Defini l'ensembe des associations role et domain pour l'utilisateur authentifié
        /// </summary>
        /// <returns></returns>
        private List<SecurityFilter> DefineRolesDomains(List<RoleAndDomain> rolesByDomain)
        {
            // Builds one SecurityFilter per distinct DomainId, each holding that domain's role ids
            // once. For example, the pairs (D1,R1), (D1,R2), (D1,R1), (D2,R1) give D1:[R1,R2] and
            // D2:[R1]. An empty input gives an empty list.
            List<SecurityFilter> rolesAndDomains = new List<SecurityFilter>();

            var groupesByDomain = rolesByDomain.GroupBy(x => x.DomainId);
            foreach (var group in groupesByDomain)
            {

                SecurityFilter securityFilter = new SecurityFilter();

                // DomainId and RoleId are nullable and read with .Value, so a pair with either one
                // unset throws InvalidOperationException.
                securityFilter.DomainId = group.Key.Value;

                foreach (var roleByDomain in group.ToList())
                {
                    // The Contains check skips a role that is repeated within the same domain.
                    if (!securityFilter.RoleIds.Contains(roleByDomain.RoleId.Value))
                    {
                        securityFilter.RoleIds.Add(roleByDomain.RoleId.Value);
                    }
                }

                rolesAndDomains.Add(securityFilter);
            }

            return rolesAndDomains;
        }

        /// <summary>
        /// Maps each dictionary entry (metadata type id to field ids) to one filter. It assigns the
        /// same List instance as FieldIds, so later changes to the caller's list show up in the
        /// filter.
        /// </summary>
        private List<FullTextMetadataTypeFilter> DefineMetadataFilter(Dictionary<long, List<long>> metadataTypes)
        {
            List<FullTextMetadataTypeFilter> metatypeFilter = new List<FullTextMetadataTypeFilter>();

            foreach (KeyValuePair<long, List<long>> item in metadataTypes)
            {
                var filter = new FullTextMetadataTypeFilter
                {
                    MetadataTypeId = item.Key,
                    FieldIds = item.Value
                };
                metatypeFilter.Add(filter);
            }

            return metatypeFilter;
        }

        /// <summary>
        /// Defini les filtres à appliquer pour la recherche du auto complete:
        ///  * types de métadonnées des familles "Fonctionnelles"
        /// </summary>
        /// <returns></returns>
        private List<FullTextMetadataTypeFilter> DefineMetadataFilterForAutoComplete()
        {
            // Types with no MetadataCategory drop out, because the null-conditional comparison
            // yields null and never equals the family id.
            MetadataFamily fonctionalFamily = _metadataFamilyService.GetByName("Functional");
            var MetadataTypes = _metadataTypeService.GetAll().Where(mt => mt.MetadataCategory?.MetadataFamilyId == fonctionalFamily.Id).ToList();

            Dictionary<long, List<long>> autoCompleteFilter = DefineMetadataFilterContentForField(MetadataTypes);

            return DefineMetadataFilter(autoCompleteFilter);
        }

        /// <summary>
        /// Maps each metadata type id to the field ids to search. With forMarketplace set, types
        /// that are not UsedForDataMarketplace are skipped. With isSearchMore set, every field
        /// whose data type is enabled for full-text search is taken; otherwise only the main label
        /// fields are taken. Types that yield no fields are left out, so the result can hold fewer
        /// entries than the input. A repeated type id makes Add throw ArgumentException.
        /// </summary>
        public Dictionary<long, List<long>> DefineMetadataFilterContentForField(List<MetadataType> metadataTypes, bool isSearchMore = false, bool forMarketplace = false)
        {
            //key: metadataType ID
            var autoCompleteFilter = new Dictionary<long, List<long>>();

            foreach (MetadataType item in metadataTypes)
            {
                if (!forMarketplace || item.UsedForDataMarketplace)
                {
                    FieldAssociableElement currentMetadataAssociable = new FieldAssociableElement(item);

                    List<long> fieldIds;
                    if (isSearchMore)
                    {
                        fieldIds = _fieldService.GetAllForMetadataTypeId((long)item.Id)
                        .Where(f => f.DataType.IsEnableForFullTextSearch()).Select(f => (long)f.Id).ToList();
                    }
                    else
                    {
                        fieldIds = _fieldService.GetMainLabelField(currentMetadataAssociable, true).Select(f => (long)f.Id).ToList();
                    }


                    if (fieldIds.Any())
                    {
                        autoCompleteFilter.Add((long)item.Id, fieldIds);
                    }
                }


            }

            return autoCompleteFilter;
        }

        /// <summary>
        /// Maps each metadata type to its one URL field, but only when that field exists and is
        /// visible. Types without such a field are left out, and a repeated type id makes Add throw
        /// ArgumentException.
        /// </summary>
        public Dictionary<long, List<long>> DefineMetadataFilterContentForUrlField(List<MetadataType> metadataTypes)
        {
            var autoCompleteFilter = new Dictionary<long, List<long>>();

            foreach (MetadataType item in metadataTypes)
            {
                FieldAssociableElement currentMetadataAssociable = new FieldAssociableElement(item);

                var urlField = _fieldService.GetUrlField(item, true);
                if (urlField != null && urlField.IsVisible) { autoCompleteFilter.Add((long)item.Id, new List<long> { (long)urlField.Id }); }

            }
            return autoCompleteFilter;
        }

        /// <summary>
        /// One filter per workflow id, each carrying that workflow's state id list as given.
        /// </summary>
        private List<FullTextWorkflowFilter> DefineWorkflowFilter(Dictionary<long, List<long>> workflows)
        {
            List<FullTextWorkflowFilter> workflowFilter = new List<FullTextWorkflowFilter>();

            foreach (KeyValuePair<long, List<long>> item in workflows)
            {
                var filter = new FullTextWorkflowFilter
                {
                    WorkflowId = item.Key,
                    StateIds = item.Value
                };
                workflowFilter.Add(filter);
            }

            return workflowFilter;
        }

        /// <summary>
        /// defini la regex à appliquer sur le résultat à recherche
        /// </summary>
        /// <param name="contentToSearch"></param>
        /// <returns></returns>
        private Regex DefineRegexCaseSensitive(string contentToSearch, ExactPhraseModeEnum phraseMode,
        InclusiveSearchModeEnum inclusive)
        {
            // Outside exact-phrase mode, the text is split on single whitespace characters. Each
            // word is escaped, and the words are joined with | into one alternation.
            string contentFormatted = contentToSearch;
            if (phraseMode != ExactPhraseModeEnum.ExactPhrase)
            {
                var words = Regex.Split(contentFormatted, @"\s").Select(Regex.Escape);
                string wordsJoinedWithOr = string.Join("|", words);

                var regexPattern = "({0})";
                // In inclusive or undefined mode, the alternation group is repeated once per word
                // with .* between copies. For example, "red car" gives (red|car).*(red|car), which
                // needs two word hits in order and so also matches "red red". Exclusive mode keeps
                // a single group, so any one word matches.
                if (inclusive == InclusiveSearchModeEnum.Inclusive || inclusive == InclusiveSearchModeEnum.NotDefined)
                {
                    int i = 1;
                    // Adds one .*({0}) per word after the first; a single word keeps just ({0}).
                    while (i < words.Count())
                    {
                        i++;
                        regexPattern += ".*({0})";
                    }
                }

                // string.Format puts the same alternation into every {0}.
                contentFormatted = string.Format(regexPattern, wordsJoinedWithOr);
            }
            else
            {
                // In exact-phrase mode the escaped words are rejoined with single spaces, so
                // the regex matches the whole text in order.
                contentFormatted = string.Join(" ", Regex.Split(contentFormatted, @"\s").Select(Regex.Escape));
            }
              

            // No RegexOptions are passed, so the match is case-sensitive, which is what the
            // checkCaseSensitive filtering relies on.
            Regex reg = new Regex(contentFormatted);

            return reg;
        }



        #endregion
    }
}
