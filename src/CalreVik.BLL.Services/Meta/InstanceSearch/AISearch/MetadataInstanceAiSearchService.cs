/*
 * Runs a full-text search through the AI search request service, groups the matching field values
 * per metadata instance, then keeps only the instances the caller may read. Each GetByContent
 * calls GetResultsByContent. That method builds the search parameters (limited to marketplace
 * types when asked), runs Search, loads the matched metadata types and instances, and lets
 * AggregateAiSearchResult group them. The caller then filters by read rights and workflow state,
 * taken from the navigation context or from lists passed in. It builds the domain id and metadata
 * type lists from what remains. No state is kept between calls besides the injected services.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.AISearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using Az = Azure.Search.Documents.Models;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Services.Abstractions.Search;

namespace CalreVik.BLL.Services.Meta.InstanceSearch.AISearch
{
    

    public class MetadataInstanceAiSearchService : MetadataInstanceSearchServiceBase, IMetadataInstanceAiSearchService
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IAiSearchRequestService _aiSearchRequestService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IFieldService _fieldService;
        private readonly ILanguageService _languageService;
        private readonly IActionTrackingService _actionTrackingService;
        private readonly IContextService _contextService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        #endregion Fields

        #region Constructors

        public MetadataInstanceAiSearchService(IAiSearchRequestService aiSearchRequestService, IMetadataTypeService metadataTypeService, IWorkflowEngine workflowEngine, IMetadataInstanceService metadataInstanceService, IFieldService fieldService, ILanguageService languageService, IActionTrackingService actionTrackingService, IContextService contextService, IApplicationSettingHelperService applicationSettingHelperService)
        {
            _aiSearchRequestService = aiSearchRequestService;
            _metadataTypeService = metadataTypeService;
            _workflowEngine = workflowEngine;
            _metadataInstanceService = metadataInstanceService;
            _fieldService = fieldService;
            _languageService = languageService;
            _actionTrackingService = actionTrackingService;
            _contextService = contextService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        #endregion Constructors

        #region IMetadataInstanceAiSearchService Implementation

        /// <summary>
        /// Get all metadata instances that match the given content, perform the authorization on user rights.
        /// </summary>
        public AiSearchMetadataInstancesList GetByContent(string content, long languageId, INavigationRightsCache userRights, INavigationContextManager navigationContextManager, bool forDataMarketplace)
        {
            try
            {
                Dictionary<long, MetadataType> metadataTypeDictionary = new Dictionary<long, MetadataType>();
                // The out argument replaces the dictionary created above; it holds every metadata
                // type found in the hits, so the lookup below resolves any remaining result.
                var results = GetResultsByContent(content, languageId, out metadataTypeDictionary, forDataMarketplace);
                // Rights filtering reassigns results.Results, so the two lists below are built
                // only from instances that passed it.
                FilterOnUserRights(results, userRights, navigationContextManager, forDataMarketplace);
                // Both lists get one entry per remaining result, in the same order, so a domain or
                // type shared by several instances appears several times.
                results.DomainIds = results.Results.Values.Select(r => r.DomainId.Value).ToList();
                results.MetadataTypes = results.Results.Values.Select(r => metadataTypeDictionary[r.MetadataTypeId]).ToList();
                return results;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception holding only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Get all metadata instances that match the given content, perform the authorization on user rights already loaded.
        /// </summary>
        public AiSearchMetadataInstancesList GetByContent(string content, long languageId, List<DomainRoleMetadataRights> allUserDomainRoleMetadataRights, List<long> allowedStateIds, bool forDataMarketplace)
        {
            try
            {
                Dictionary<long, MetadataType> metadataTypeDictionary = new Dictionary<long, MetadataType>();
                // Unlike the other overload, the filter below uses the rights and state ids passed
                // in and checks neither selected roles nor marketplace domains.
                var results = GetResultsByContent(content, languageId, out metadataTypeDictionary, forDataMarketplace);

                // An instance is kept when some rights entry allows reading, matches its domain
                // and metadata type, and names the field category of one of its matched field
                // values, and when it has no state or an allowed one. Example: an instance in
                // domain 3, type 7, with hits in categories 10 and 12 is kept by an entry (read,
                // domain 3, type 7, category 12), not by one with category 11.
                results.Results = results.Results.Where(r =>
                                                        allUserDomainRoleMetadataRights.Any(drmr => drmr.AllowRead &&
                                                                                                    drmr.DomainId == r.Value.DomainId &&
                                                                                                    drmr.MetadataTypeId == r.Value.MetadataTypeId &&
                                                                                                    r.Value.FieldValuesResult.Any(fvr => drmr.FieldCategoryId == fvr.FieldCategoryId))
                                                        && (!r.Value.StateId.HasValue || allowedStateIds.Contains(r.Value.StateId.Value)))
                                        .ToDictionary(x => x.Key, x => x.Value);

                results.DomainIds = results.Results.Values.Select(r => r.DomainId.Value).ToList();
                results.MetadataTypes = results.Results.Values.Select(r => metadataTypeDictionary[r.MetadataTypeId]).ToList();

                return results;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion IMetadataInstanceAiSearchService Implementation

        #region Private methods

        private AiSearchMetadataInstancesList GetResultsByContent(string content, long languageId, out Dictionary<long, MetadataType> metadataTypeDictionary, bool forDataMarketplace)
        {
            // The content is wrapped in double quotes so it is sent as one quoted phrase.
            var parameters = new FullTextSearchListParameters() { SearchString = "\"" + content + "\"", LanguageId = languageId };
            // In marketplace mode the search is limited to the metadata types returned for the
            // marketplace.
            if (forDataMarketplace)
                GenerateMetadataTypeFilter(parameters);
            var aiSearchFieldValuesList = Search(parameters);
            // Hits without a metadata id cannot be grouped per instance, so they are left out of
            // the id lists; AggregateAiSearchResult skips them as well.
            var resultsWithMetadataIds = aiSearchFieldValuesList.Results.Where(fvr => fvr.MetadataId.HasValue);

            //All these results are field values wanted
            //Here we group by metadata ids found
            var metadataIds = resultsWithMetadataIds.Select(fvr => fvr.MetadataId.Value).Distinct().ToList();
            var metadataTypeIds = resultsWithMetadataIds.Select(fvr => fvr.MetadataTypeId.Value).Distinct().ToList();
            var metadataTypes = _metadataTypeService.GetByIds(metadataTypeIds);
            // Keyed by type id and returned through the out parameter for the callers'
            // MetadataTypes lists.
            metadataTypeDictionary = metadataTypes.ToDictionary(mt => mt.Id.Value);
            // A hit whose instance is not returned by this database load is dropped during
            // aggregation.
            var metadataInstanceDictionary = _metadataInstanceService.GetByIdsFromDataBase(metadataIds, true).ToDictionary(mi => mi.Id.Value);
            return AggregateAiSearchResult(aiSearchFieldValuesList, metadataInstanceDictionary, metadataTypeDictionary, forDataMarketplace);
        }

        /// <summary>
        /// Replaces any existing type filter with one entry per marketplace metadata type; with
        /// none, the list stays empty and Search passes no type ids, the same as an unfiltered
        /// search.
        /// </summary>
        private void GenerateMetadataTypeFilter(FullTextSearchListParameters filter)
        {
            var metadataTypes = _metadataTypeService.GetAllForMarketplace();
            filter.MetadataTypeFilter = new List<FullTextMetadataTypeFilter>();
            foreach (var mt in metadataTypes)
            {
                var metadataTypeFilter = new FullTextMetadataTypeFilter()
                {
                    MetadataTypeId = mt.Id.Value,
                };
                filter.MetadataTypeFilter.Add(metadataTypeFilter);
            }
        }

        private AiSearchFieldValuesList Search(FullTextSearchListParameters parameters)
        {
            try
            {
                // The language object is handed to the request service, and its id is reused when
                // loading the results.
                var language = _languageService.GetById(parameters.LanguageId);

                AiSearchFieldValuesList results = new AiSearchFieldValuesList();
                // Stays empty when no type filter was set, so the request service then receives an
                // empty id list.
                List<long> metadataTypeIds = new List<long>();
                if (parameters.MetadataTypeFilter != null && parameters.MetadataTypeFilter.Any())
                {
                    metadataTypeIds = parameters.MetadataTypeFilter.Select(mt => mt.MetadataTypeId).ToList();
                }
                var searchResults = _aiSearchRequestService.Search(parameters.SearchString, language, metadataTypeIds);
                // Converts the raw response into field value results, with the field and metadata
                // type services and the language id passed for the conversion.
                results.LoadResults(searchResults.Result, _fieldService, _metadataTypeService, language.Id.Value);

                return results;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Keeps an instance only when a rights entry of the user allows reading and matches its
        /// domain, its metadata type and one of the selected roles, and names the field category of
        /// one of its matched field values. Its state, if any, must also be among the states the
        /// workflow engine allows for the user.
        /// </summary>
        private void FilterOnUserRights(AiSearchMetadataInstancesList results, INavigationRightsCache userRights, INavigationContextManager navigationContextManager, bool forDataMarketplace)
        {
            // Allowed states, selected roles and marketplace domains are read once here, before
            // the filter runs over every result.
            var allowedStateIds = _workflowEngine.GetAllowedState(navigationContextManager.User);
            var selectRolesIds = navigationContextManager.SelectedRoleIds;
            var dataMarketplaceAllowedDomainIds = navigationContextManager.ActiveDomainsForMarketplace;

            results.Results = results.Results.Where(r =>
                                                        userRights.AllUserDomainRoleMetadataRights.Any(drmr => {
                                                            if (drmr.AllowRead)
                                                            {
                                                                // In marketplace mode an entry for a domain not
                                                                // active for the marketplace never grants access,
                                                                // whatever else it matches.
                                                                if(forDataMarketplace && !dataMarketplaceAllowedDomainIds.Contains(drmr.DomainId.Value))
                                                                {
                                                                    return false;
                                                                }
                                                                if (drmr.DomainId == r.Value.DomainId &&
                                                                drmr.MetadataTypeId == r.Value.MetadataTypeId &&
                                                                selectRolesIds.Contains(drmr.RoleId.Value) &&
                                                                r.Value.FieldValuesResult.Any(fvr => drmr.FieldCategoryId == fvr.FieldCategoryId))
                                                                    return true;
                                                            }
                                                            return false;
                                                            }) &&
                                                        (!r.Value.StateId.HasValue || allowedStateIds.Contains(r.Value.StateId.Value))
                                        )
                                        .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Groups the hits into one entry per metadata instance. Each hit is passed with its
        /// instance, the metadata category of its type and, in marketplace mode, the usage counts.
        /// </summary>
        private AiSearchMetadataInstancesList AggregateAiSearchResult(AiSearchFieldValuesList results, Dictionary<long, MetadataInstance> metadataInstanceDictionary, Dictionary<long, MetadataType> metadataTypeDictionary, bool forDataMarketplace)
        {
            AiSearchMetadataInstancesList listByMetadataInstanceId = new AiSearchMetadataInstancesList();
            var countOfMetadataIdsByContextIds = new Dictionary<long, int>();
            // Usage counts are gathered only for the marketplace; otherwise an empty dictionary is
            // passed on. Only view contexts are counted.
            if (forDataMarketplace)
            {
                var contextsIds = _contextService.GetAll().Where(c => c.IsViewContext).Select(c => c.Id.Value).ToList();
                int dataMarketplaceHistoryDaysForStatistics = _applicationSettingHelperService.GetDataMarketplaceHistoryDaysForStatistics();
                // Counts cover tracked actions for all loaded instance ids from the configured
                // number of days back up to now, in UTC; a setting of 30 starts 30 days before
                // DateTime.UtcNow.
                countOfMetadataIdsByContextIds = _actionTrackingService.GetCountForMetadataIdsAndContextIds(metadataInstanceDictionary.Keys.ToList(), contextsIds, DateTime.UtcNow.AddDays(-1 * dataMarketplaceHistoryDaysForStatistics));
            }
            foreach (var result in results.Results)
            {
                // A hit is added only if its instance was loaded; hits without a metadata id, or
                // whose instance was missing from the database, are skipped.
                if (result.MetadataId.HasValue && metadataInstanceDictionary.ContainsKey(result.MetadataId.Value))
                    listByMetadataInstanceId.AddAiSearchFieldValue(result, metadataInstanceDictionary[result.MetadataId.Value], metadataTypeDictionary[result.MetadataTypeId.Value].MetadataCategoryId.Value, forDataMarketplace, countOfMetadataIdsByContextIds);
            }
            return listByMetadataInstanceId;
        }

        #endregion
    }
}
