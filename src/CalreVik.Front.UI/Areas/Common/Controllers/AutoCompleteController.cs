/*
 * Provides JSON suggestion lists for three autocomplete inputs: metadata instances, users and
 * field tags of a data type. For metadata, the Technical_FullTextSearch setting picks one of two
 * private search paths. The plain path filters by the user's domain group, read rights and label
 * prefix. The full-text path passes the raw text, the user's role/domain pairs and allowed
 * workflow states to the full-text service. Both lists come back sorted by main label. The tag
 * transformation manager's context is set before labels are converted, so ToClientValue renders
 * for the chosen consultation mode and rights.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.FullText;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.UserSearch;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.AutoComplete;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FullTextSearch;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class AutoCompleteController : CalreVikControllerBase
    {
        private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
        private readonly IUserSearchService _userSearchService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IFieldTagsDefinitionService _fieldTagsDefinitionService;
        private readonly IDataTypeService _dataTypeService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IMetadataFamilyService _metadataFamilyService;
        private readonly IRoleService _roleService;
        private readonly IDomainService _domainService;
        private readonly IMetadataInstanceFullTextSearchService _metadataInstanceFullTextSearchService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IWorkflowEngine _workflowEngine;

        public AutoCompleteController(IMetadataInstanceSearchService metadataInstanceSearchService,
            IUserSearchService userSearchService, ITagTransformationManager tagTransformationManager,
            IFieldTagsDefinitionService fieldTagsDefinitionService, IDataTypeService dataTypeService,
            IDomainInDomainGroupService domainInDomainGroupService, IMetadataFamilyService metadataFamilyService, 
            IRoleService roleService, IDomainService domainService, 
            IMetadataInstanceFullTextSearchService metadataInstanceFullTextSearchService,
            IApplicationSettingService applicationSettingService, IWorkflowEngine workflowEngine)
        {
            _metadataInstanceSearchService = metadataInstanceSearchService;
            _userSearchService = userSearchService;
            _tagTransformationManager = tagTransformationManager;
            _fieldTagsDefinitionService = fieldTagsDefinitionService;
            _dataTypeService = dataTypeService;
            _domainInDomainGroupService = domainInDomainGroupService;
            _metadataFamilyService = metadataFamilyService;
            _roleService = roleService;
            _domainService = domainService;
            _metadataInstanceFullTextSearchService = metadataInstanceFullTextSearchService;
            _applicationSettingService = applicationSettingService;
            _workflowEngine = workflowEngine;
        }

        /// <summary>
        /// fromPortal only selects the consultation mode given to the tag transformation manager;
        /// it does not change which instances are searched.
        /// </summary>
        public IActionResult AutoCompleteMetadata(string search, bool fromPortal = false)
        {
            var suggestionModels = new List<AutoCompleteSuggestionModel>();
            // Strips all leading '[' and trailing ']' before trimming whitespace, so "[[Order]]"
            // becomes "Order"; text that is null or becomes empty returns an empty JSON array
            // without searching.
            search = (search ?? string.Empty).TrimStart('[').TrimEnd(']').Trim();
            if (string.IsNullOrEmpty(search))
            {
                return Json(suggestionModels);
            }

            var autoCompleteMetadata = new List<MetadataInstance>();
            // The setting is read as a boolean ("true" or "True", as the settings page saves it); any
            // other value falls back to the plain content search.
            if (bool.TryParse(_applicationSettingService.GetSettingValue("Technical_FullTextSearch", true), out var fullTextSearch) && fullTextSearch)
            {
                autoCompleteMetadata = AutoCompleteMetadataFullTextSearch(search);
            }
            else
            {
                autoCompleteMetadata = AutoCompleteMetadataSearch(search);
            }

            // Must run before the loop below, because ToClientValue converts each main label using
            // the mode, rights and user set here.
            _tagTransformationManager.SetContext(fromPortal ? MetadataConsultationModes.Portal : MetadataConsultationModes.AdvancedModule,
                new UserRights(ActiveUserRightsProvider.GetNavigationRights()), NavigationContextManager.User);
            var i = 0;
            // Keeps at most the first 30 instances of the label-sorted list, so 45 matches yield
            // the 30 alphabetically first. Label and Value get the same converted text, and
            // Id.Value throws if an instance has no ID.
            while (i < Math.Min(30, autoCompleteMetadata.Count))
            {
                var metadataInstance = autoCompleteMetadata.ElementAt(i);
                var autoCompleteSuggestionModel = new AutoCompleteSuggestionModel()
                {
                    MetadataInstance = metadataInstance,
                    Id = metadataInstance.Id!.Value,
                    Label = _tagTransformationManager.ToClientValue(metadataInstance.GetMainLabel(), DataUsageEnum.ForExport),
                    Value = _tagTransformationManager.ToClientValue(metadataInstance.GetMainLabel(), DataUsageEnum.ForExport)
                };
                suggestionModels.Add(autoCompleteSuggestionModel);
                i++;
            }
            return Json(suggestionModels);
        }
        /// <summary>
        /// The search text is first parsed into its stored form, using the user's role/domain
        /// pairs. That parsed text is then used both for the content query and for the prefix
        /// filter below.
        /// </summary>
        private List<MetadataInstance> AutoCompleteMetadataSearch(string search)
        {
            var languageId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");
            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            // One RoleAndDomain is built per distinct (DomainId, RoleId) pair in the user's
            // rights, so repeated rights for the same pair are passed once.
            var userRoleDomain = userRights.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                .Select(drmr => new RoleAndDomain(_roleService, _domainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId }).ToList();
            var parsedSearch = _tagTransformationManager.ParseClientValue(search, NavigationContextManager.User, languageId, userRoleDomain);
            
            // Retrieving the domains into which the user is connecter *and* the domains that are inside their same
            // domain group (since we allow queries at the domain group level)
            var domainsInGroup =
                _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(NavigationContextManager.ActiveDomain.Id
                    .GetValueOrThrow("Impossible to retrieve the ID of the current domain"));
            // Limits the query to the domains the user's current domain can reach through its
            // domain groups, not only the current domain itself.
            var metadataRightFilter = new MetadataRightFilter(domainIds: domainsInGroup);

            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // This query is deferred and runs inside the filter below; the role-ID check only
            // happens for rights with AllowRead, and throws if such a right lacks a role ID.
            var readableRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights.Where(ur => ur.AllowRead && activeRoleIds.Contains(ur.RoleId.GetValueOrThrow("Impossible to retrieve the role ID")));

            // The family is looked up by the literal name "Functional" and passed to GetByContent
            // as is.
            var functional = _metadataFamilyService.GetByName("Functional");

            var autoCompleteMetadata = _metadataInstanceSearchService.GetByContent(parsedSearch, null,
                true, metadataRightFilter, null, functional).ToList();
            // Keeps an instance only if some readable right matches both its domain and its
            // metadata type, and its main label starts with the parsed text, ignoring case. With
            // "cust", "Customer file" stays but "My customer" is dropped.
            autoCompleteMetadata = autoCompleteMetadata.Where(m => readableRights.Any(ur =>
                    ur.DomainId == m.GetDomainId() && ur.MetadataTypeId == m.MetadataTypeId) &&
                    m.GetMainLabel().StartsWith(parsedSearch, StringComparison.OrdinalIgnoreCase)).OrderBy(m => m.GetMainLabel()).ToList();

            return autoCompleteMetadata;
        }

        /// <summary>
        /// Unlike the plain path, the raw search text goes to the service unparsed, and no prefix
        /// or read-right filter is applied here. The origin passed is always CsvImport, whichever
        /// page calls.
        /// </summary>
        private List<MetadataInstance> AutoCompleteMetadataFullTextSearch(string search)
        {
            var langId = NavigationContextManager.ActiveLanguageId.GetValueOrThrow("Unable to resolve active language");

            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            var rightsList = userRights.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                .Select(drmr => new RoleAndDomain(_roleService, _domainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId }).ToList();

            // The states returned for the current user are passed along so the full-text service
            // can restrict results by workflow state.
            var allowedStates = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();

            var autoCompleteMetadata = _metadataInstanceFullTextSearchService.GetByContentForAutoComplete(
                    search, langId, rightsList,
                    AutoCompleteOriginRequestEnum.CsvImport, allowedStates)
                .OrderBy(m => m.GetMainLabel()).ToList();

            return autoCompleteMetadata;
        }

        /// <summary>
        /// Returns at most the first 10 users in the order SearchByText yields them, labelled with
        /// their full name.
        /// </summary>
        public IActionResult AutoCompleteUser(string search)
        {
            var suggestionModels = new List<AutoCompleteSuggestionModel>();
            // The search text is passed through untrimmed; what null or empty text returns depends
            // on SearchByText.
            var users = _userSearchService.SearchByText(search,
                UserSearchableColumnsEnum.All, 0).ToList();
            int i = 0;
            while (i < Math.Min(10, users.Count()))
            {
                var user = users.ElementAt(i);
                var autoCompleteSuggestionModel = new AutoCompleteSuggestionModel()
                {
                    Id = user.Id.Value,
                    Label = user.GetFullName(),
                    Value = user.GetFullName()
                };
                suggestionModels.Add(autoCompleteSuggestionModel);
                i++;
            }

            return Json(suggestionModels);
        }

        /// <summary>
        /// Suggests the field tags defined for the data type named dataTypeName; an unknown name
        /// gives an empty list.
        /// </summary>
        public IActionResult AutoCompleteInitialValue(string search, string dataTypeName)
        {
            var suggestionModels = new List<AutoCompleteSuggestionModel>();

            var data = _dataTypeService.GetByName(dataTypeName);
            if (data != null)
            {
                var fieldTags = _fieldTagsDefinitionService.GetByDataType(data.Id!.Value);

                // With text, only tags whose label starts with it under the current culture,
                // ignoring case, are kept: "hi" matches "High". Null or empty text skips the
                // filter and returns every tag of the data type.
                if (!string.IsNullOrEmpty(search))
                {
                    fieldTags = fieldTags.Where(f =>
                        f.GetLabel().StartsWith(search, StringComparison.CurrentCultureIgnoreCase)).ToList();

                    // Label shows the tag's label while Value carries its InternalName, so the
                    // input displays one and submits the other.
                    suggestionModels.AddRange(fieldTags.Select(f => new AutoCompleteSuggestionModel
                    {
                        Id = f.Id!.Value,
                        Label = f.GetLabel(),
                        Value = f.InternalName
                    }));
                }
                else
                {
                    suggestionModels.AddRange(fieldTags.Select(f => new AutoCompleteSuggestionModel
                    {
                        Id = f.Id!.Value,
                        Label = f.GetLabel(),
                        Value = f.InternalName
                    }));
                }
            }

            return Json(suggestionModels);
        }
    }
}
