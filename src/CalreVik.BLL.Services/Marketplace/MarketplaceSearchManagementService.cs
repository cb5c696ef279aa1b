/*
 * Runs a data marketplace pre-filter search. One filter choice (metadata type, technology or
 * ranking) becomes a FilteredDataMarketplaceParameter. The parameter also carries the user's
 * per-domain role restrictions, the workflow states the user may see and the statistics history
 * length from application settings. The metadata instance service returns the matching instances,
 * which are wrapped together with the search key in a SearchMetadataInstancesList for marketplace
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Common.SearchResults;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Search;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using NLog;

namespace CalreVik.BLL.Services.Marketplace
{
    /// <summary>
    /// Service to manage the marketplace
    /// </summary>
    public class MarketplaceSearchManagementService : IMarketplaceSearchManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IWorkflowEngine _workflowEngine;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        public MarketplaceSearchManagementService(IWorkflowEngine workflowEngine, IMetadataInstanceService metadataInstanceService, IApplicationSettingHelperService applicationSettingHelperService)
        {
            _workflowEngine = workflowEngine;
            _metadataInstanceService = metadataInstanceService;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        /// <summary>
        /// Apply filters to search result (Metadata)
        /// </summary>
        /// <param name="filterId"></param>
        /// <param name="filterType"></param>
        /// <param name="searchKey"></param>
        /// <param name="languageId"></param>
        /// <param name="user"></param>
        /// <param name="userRights"></param>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public SearchMetadataInstancesList GetMetadataForFilter(long filterId, FilterMenuElementEnum filterType, string searchKey,
            long languageId, IUserExtendedInfos user, INavigationRightsCache userRights, INavigationContextManager navigationContext)
        {
            // Only these three filter kinds are accepted; any other value throws
            // NotImplementedException before any service is called.
            switch (filterType)
            {
                case FilterMenuElementEnum.MetadataType:
                case FilterMenuElementEnum.Technology:
                case FilterMenuElementEnum.Ranking:
                    break;
                default:
                    throw new NotImplementedException("The pre filter " + filterType + " is not implemented");
            }

            //   GET ALLOWED STATES -----------------------------------------
            var fromDomains = userRights.CurrentRoleAndDomainsForMarketplace
                .Where(dr => navigationContext.ActiveDomainsForMarketplace.Contains(dr.DomainId.Value))
                .GroupBy(rd => rd.DomainId.Value);

            var securityFilters = new List<SecurityFilter>();

            // The query above keeps the user's marketplace role/domain pairs whose domain is
            // active in the navigation context and groups them by domain; each group becomes one
            // SecurityFilter listing all its roles. For example, pairs (D1,R1), (D1,R2) and
            // (D2,R3) with only D1 active give a single filter D1 with roles R1 and R2, and no
            // active domain gives an empty list.
            foreach (var roles in fromDomains)
            {
                var securityFilter = new SecurityFilter
                {
                    DomainId = roles.Key,
                    RoleIds = roles.Select(r => r.RoleId.Value).ToList()
                };
                securityFilters.Add(securityFilter);
            }

            // The workflow engine decides which states this user may see; the list is materialized
            // once and passed in the parameter.
            var allowedStates = _workflowEngine.GetAllowedState(user).ToList();
            var numberOfHistoryDay = _applicationSettingHelperService.GetDataMarketplaceHistoryDaysForStatistics();

            // Exactly one of the three id fields receives filterId, chosen by filterType, and the
            // other two stay null: Ranking with filterId 7 gives RankingId 7 and null
            // MetadataTypeId and TechnologyId.
            var filterParameter = new FilteredDataMarketplaceParameter
            {
                MetadataTypeId = filterType == FilterMenuElementEnum.MetadataType ? filterId : (long?)null,
                RankingId = filterType == FilterMenuElementEnum.Ranking ? filterId : (long?)null,
                TechnologyId = filterType == FilterMenuElementEnum.Technology ? filterId : (long?)null,
                LanguageId = languageId,                
                SecurityFilters = securityFilters,
                StateIds = allowedStates,
                NumberOfHistoryDay = numberOfHistoryDay
            };

            var metadataList = _metadataInstanceService.GetFilteredMetadataListForDataMarketplace(filterParameter);
            return LoadingResults(metadataList, searchKey, true);
        }

        /// <summary>
        /// Wraps the loaded instances in a new SearchMetadataInstancesList that carries the search
        /// key; in this class it is only called with forDataMarketplace set to true.
        /// </summary>
        private SearchMetadataInstancesList LoadingResults(Core.Collections.MetadataInstances.MetadataInstancesList metadataInstances,
            string searchKey, bool forDataMarketplace)
        {
            var searchMetadataInstancesList = new SearchMetadataInstancesList {SearchKey = searchKey};
            searchMetadataInstancesList.LoadResults(metadataInstances, forDataMarketplace);
            return searchMetadataInstancesList;
            
        }
    }
}
