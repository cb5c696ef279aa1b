/*
 * Runs a text search over metadata instances within the current user's rights and builds the view
 * model for both the full results page and the partial view refreshed by filters.
 * MetadataSearchByContent redirects to MetadataSearchResults. That action searches every field
 * within the domains of the navigation-selected roles and the user's allowed workflow states,
 * keeps instances of readable types, and derives field, domain-role, workflow-state and grouping
 * filters from the hits. GetFilteredSearchResult reads the filter choices posted back as "id;…"
 * strings, reruns the search on the chosen fields, domains and states, and applies the case,
 * starts-with and whole-word options. Both actions build one block per group in parallel and pass
 * the pattern from CreateRegexForOptions to each block.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Search;
using Microsoft.AspNetCore.Mvc;
using System.Text.RegularExpressions;

namespace CalreVik.Front.UI.Controllers;

public class SearchController : SearchControllerBase
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Of the services stored in this class, this is the only one checked for null.
    /// </summary>
    private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;

    private readonly IWorkflowEngine _workflowEngine;
    private readonly IMetadataUrlProvider _metadataUrlProvider;
    private readonly IWorkflowService _workflowService;
    private readonly IStateService _stateService;
    private readonly IFieldValueEvaluator _fieldValueEvaluator;
    private readonly ILanguageService _languageService;


    /// <summary>
    /// The first seven parameters are kept in this class's fields; the rest go to the base class.
    /// </summary>
    public SearchController(IMetadataInstanceSearchService metadataInstanceSearchService,
                            IWorkflowEngine workflowEngine,
                            IWorkflowService workflowService,
                            IMetadataUrlProvider metadataUrlProvider,
                            IStateService stateService,
                            IFieldValueEvaluator fieldValueEvaluator,
                            ILanguageService languageService,
                            IDomainService domainService,
                            IRoleService roleService,
                            IMetadataTypeService metadataTypeService,
                            IMetadataCategoryService metadataCategoryService,
                            ITagService tagService,
                            ITagAssignmentService tagAssignmentService,
                            IFieldService fieldService,
                            IMetadataInstanceService metadataInstanceService,
                            IMetadataTypePictureService metadataTypePictureService,
                            IUrlHelper urlHelper,
                            IMetadataFilterService metadataFilterService)
        : base(domainService, roleService, metadataTypeService, metadataCategoryService, tagService, tagAssignmentService, fieldService, metadataInstanceService,
            metadataTypePictureService, urlHelper, metadataFilterService)
    {
        // Any other service passed as null is stored as given and fails only when it is first
        // used.
        _metadataInstanceSearchService = metadataInstanceSearchService ?? throw new ArgumentNullException("metadataInstanceSearchService");
        _workflowEngine = workflowEngine;
        _metadataUrlProvider = metadataUrlProvider;
        _workflowService = workflowService;
        _stateService = stateService;

        _fieldValueEvaluator = fieldValueEvaluator;
        _languageService = languageService;
    }


    [HttpGet, HttpPost]

    public IActionResult MetadataSearchByContent(string content)
    {
        // Reached by the search action's redirect (a GET) or a posted form. Redirecting to a GET
        // action puts the search in the URL, so a refresh re-runs the search instead of
        // re-posting the form.
        return RedirectToAction("MetadataSearchResults", new { content });
    }

    /// <summary>
    /// Builds the full results page. A null, empty or one-character query returns the page with
    /// only the search text set, before any search or filter is built.
    /// </summary>
    [RequireAuthentication]

    public IActionResult MetadataSearchResults(string content)
    {
        Logger.Debug("Start getting navigation rights for the search");
        INavigationRightsCache activeUserRights = ActiveUserRightsProvider.GetNavigationRights(false);
        var model = new MetadataSearchResultsViewModel { MetadataSearchText = content };

        // This evaluator gets the portal mode and the user's rights and is handed to every block;
        // the list-label lookup further down uses the injected field instead.
        var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
        fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(activeUserRights), NavigationContextManager.User);
        TagTransformationManager.SetContext(MetadataConsultationModes.Portal, new UserRights(activeUserRights), NavigationContextManager.User);

        // For example, "ab" is searched, while "a" returns the empty page.
        if (String.IsNullOrEmpty(content) || content.Length < 2)
        {
            return View(model);
        }
        // Default pattern: case-insensitive plain substring, with the text escaped so "a.b"
        // matches a literal dot.
        Regex regexPattern = CreateRegexForOptions(content, false, false, false);
        var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
        // Domains are those where at least one role selected in navigation has a rights entry,
        // each listed once.
        var selectedDomainIds = activeUserRights.AllUserDomainRoleMetadataRights
            .Where(drmr => selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow()))
            .Select(drmr => drmr.DomainId.Value)
            .Distinct()
            .ToList();
        var activeStateIds = _workflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
        Logger.Debug("Start Searching by content from the metadata search service");
        // The service receives only the domain and state limits; the per-type read check is
        // applied next.
        var metadataInstances = _metadataInstanceSearchService.GetByContent(content, null, false, new MetadataRightFilter(selectedDomainIds, activeStateIds)).ToList();
        Logger.Debug("End Searching by content from the metadata search service");
        // This query is deferred, so it is re-evaluated for each instance tested in the filter
        // below.
        var metadataTypeReadRight = activeUserRights.AllUserDomainRoleMetadataRights.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow()) && drmr.AllowRead);

        // An instance stays only if one readable entry of a selected role matches both its
        // metadata type and its domain.
        metadataInstances = metadataInstances.Where(mi => metadataTypeReadRight.Any(mtr => mtr.MetadataTypeId == mi.MetadataTypeId && mtr.DomainId == mi.GetDomainId())).ToList();
        // Takes only active values of fields that are not deleted, across all kept instances.
        var fieldValues = metadataInstances.SelectMany(metadataInstance => metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).Where(fv => !fv.Field.IsDeleted)).ToList();
        // A value counts when it is non-empty and is either a predefined-list value whose choice
        // labels, joined with spaces, match, or a clear-string value that matches directly. Other
        // data types never count here.
        var filteredByContentfieldValues = fieldValues.Where(fieldValue => !String.IsNullOrEmpty(fieldValue.Value) && (
            (fieldValue.Field.DataType.IsPredefinedList() && regexPattern.Matches(String.Join(" ", _fieldValueEvaluator.GetListChoiceLabelsForServerValue(fieldValue.Field, fieldValue.Value))).Count > 0)
            ||
            (fieldValue.Field.DataType.IsClearString() && regexPattern.Matches(fieldValue.Value).Count > 0)));

        // Maps each metadata type to the distinct fields that matched. The result feeds both the
        // field filter and the field ids given to the blocks.
        var fieldsByMetadataType = filteredByContentfieldValues
            .ToLookup(k => k.Metadata.MetadataType, v => v.Field)
            .ToDictionary(k => k.Key, v => v.Distinct().ToList());
        model.FieldsByMetadataTypesFilter = BuildFieldsByMetadataTypeFilter(fieldsByMetadataType);

        var allFields = fieldsByMetadataType.SelectMany(x => x.Value.Select(f => f.Id.Value)).ToList();
        // Built from every role and domain pair the user holds, not only the selected roles, so
        // the filter offers them all.
        var rolesByDomain = activeUserRights.AllUserRoleAndDomains
            .ToLookup(k => k.Domain, v => v.Role)
            .ToDictionary(k => k.Key, v => v.Distinct().ToList());
        model.DomainRolesFilter = BuildRolesByDomainFilter(rolesByDomain);

        // Gives one entry per distinct workflow among instances that have a state, each with all
        // of that workflow's states. Instances without a state add no workflow.
        var statesByWorkflow = metadataInstances.Where(x => x.State != null).Select(s => _workflowService.GetById(s.State.WorkflowId)).DistinctBy(x => x.Id.Value).ToDictionary(k => k, v => _stateService.GetByWorkflowId(v.Id.Value).ToList());
        model.StatesByWorkflowFilter = BuildStatesByWorkflowFilter(statesByWorkflow, true);

        model.GroupByFilterOptions = BuildGroupByFilterOptions();
        // The initial grouping matches the alphabetic grouping used below.
        model.GroupByFilterEnumId = (int)CalreVik.BLL.Services.Meta.MetadataInstances.MetadataGroupingTypesEnum.Alphabetic;

        // The key is the uppercased first letter of the main label, with "#" given as the
        // fallback. For example, "apple" and "Axe" share the group "A".
        var groupedMetadata = metadataInstances.GroupBy(m => FieldValueStringHelper.SafeGetFirstLetter(m.GetMainLabel(), "#").ToUpper())
            .OrderBy(m => m.Key);
        var languageId = NavigationContextManager.ActiveLanguageId;
        var defaultLanguageId = _languageService.GetDefaultLanguageId();

        // Blocks are built concurrently and share the evaluator, providers and regex. The list is
        // locked because concurrent adds would corrupt it. Groups whose block ends with an empty
        // MetadataList are dropped.
        System.Threading.Tasks.Parallel.ForEach(groupedMetadata, relatedMetadata =>
        {
            var vm = new MetadataBlockViewModel(fieldValueEvaluator: fieldValueEvaluator, _metadataUrlProvider, this.ActiveUserRightsProvider, this.TagTransformationManager, this.FieldService, this.MetadataStructureWithRightsService);
            vm.LoadForGuidedSearch(relatedMetadata.Key, relatedMetadata.ToList(), allFields, regexPattern, languageId, defaultLanguageId, ContextAccessor);
            if (vm.MetadataList.Count > 0)
            {
                lock (model.MetadataBlocks)
                {
                    model.MetadataBlocks.Add(vm);
                }
            }
        });

        // Parallel completion order is arbitrary, so blocks are re-sorted by header.
        model.MetadataBlocks = model.MetadataBlocks.OrderBy(b => b.Header).ToList();

        var isAdvancedModuleAccessGranted = UserHasAccessToApplicationFeature("FunctionalityAccess_AdvancedModule", null, activeUserRights);
        // The menu path depends only on the advanced-module feature right.
        model.ActiveMenuPath = isAdvancedModuleAccessGranted ? "Advanced module" : "Portal";

        return View(model);
    }

    [HttpPost]
    public IActionResult GetFilteredSearchResult([FromBody] FilterMetadataSearchResultsViewModel postedData)
    {
        // Builds the partial results view from posted filters. Entries without ';' are skipped. A
        // non-numeric id makes Convert.ToInt64 throw.
        var selectedRoleIds = new List<long>();
        var selectedDomainIds = new List<long>();
        var selectedFieldIds = new List<long>();
        var selectedStateIds = new List<long>();
        var activeUserRights = this.ActiveUserRightsProvider.GetNavigationRights(false);
        var model = new MetadataSearchResultsViewModel { MetadataSearchText = postedData.text };
        var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
        fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(activeUserRights), NavigationContextManager.User);
        TagTransformationManager.SetContext(MetadataConsultationModes.Portal, new UserRights(activeUserRights), NavigationContextManager.User);
        if (String.IsNullOrEmpty(postedData.text) || postedData.text.Length < 2)
        {
            return PartialView("_MetadataSearchResult", model);
        }
        // For workflow states and fields, only the part before the first ';' is read as the id.
        foreach (var el in postedData.workflowState.Where(el => el.Contains(";")))
        {
            long stateId = Convert.ToInt64(el.Split(';')[0]);
            selectedStateIds.Add(stateId);
        }
        foreach (var el in postedData.fieldsMetadataTypes.Where(el => el.Contains(";")))
        {
            long fieldId = Convert.ToInt64(el.Split(';')[0]);
            selectedFieldIds.Add(fieldId);
        }
        var postedRoleDomains = postedData.roleDomains.ToList();
        foreach (var el in postedRoleDomains.Where(el => el.Contains(";")))
        {
            // For role/domain entries, the part before ';' is the role and the part after it is
            // the domain. For example, "12;7" gives role 12 and domain 7.
            long roleId = Convert.ToInt64(el.Split(';')[0]);
            long domainId = Convert.ToInt64(el.Split(';')[1]);
            selectedRoleIds.Add(roleId);
            selectedDomainIds.Add(domainId);
        }
        // Keeps only posted domains in which the user has rights, each listed once. For example,
        // posting 7 and 9 with rights only in 7 yields [7].
        selectedDomainIds = activeUserRights.AllUserDomainRoleMetadataRights
            .Where(drmr => selectedDomainIds.Contains(drmr.DomainId.Value)).Select(d => d.DomainId.Value).Distinct().ToList();
        var metadataInstances = _metadataInstanceSearchService.GetByContentInSpecificFields(postedData.text, selectedFieldIds.ToList(), null, false, new MetadataRightFilter(selectedDomainIds, selectedStateIds)).ToList();

        // Roles and domains are matched independently. With "12;7" and "3;9" posted, an entry for
        // role 12 in domain 9 also passes.
        var domainRoleRight = activeUserRights.AllUserDomainRoleMetadataRights.Where(x => selectedDomainIds.Contains(x.DomainId.Value) && (selectedRoleIds.Contains(x.RoleId.Value)));
        metadataInstances = metadataInstances.Where(mi => domainRoleRight.Any(mtr => mtr.MetadataTypeId == mi.MetadataTypeId && mtr.DomainId == mi.GetDomainId())).ToList();

        // Case-sensitive and whole-word both keep instances where a clear-string value contains
        // the text, using invariant culture. The comparison ignores case unless case-sensitive is
        // also set.
        if (postedData.caseSensitiveOption || postedData.fullTextOption)
        {
            metadataInstances = metadataInstances.Where(f => f.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).Any(fv => fv.Field.DataType.IsClearString() && fv.Value.Contains(postedData.text, postedData.caseSensitiveOption ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase))).ToList();
        }
        // Runs after the previous filter, so both conditions must hold, possibly through different
        // values.
        if (postedData.startsWithOption)
        {
            metadataInstances = metadataInstances.Where(f => f.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).Any(fv => fv.Field.DataType.IsClearString() && fv.Value.StartsWith(postedData.text, postedData.caseSensitiveOption ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase))).ToList();
        }

        IOrderedEnumerable<IGrouping<string, MetadataInstance>> groupedMetadata;
        // Unknown or missing grouping ids fall through to grouping by metadata type label.
        switch (postedData.groupByFilterEnumId)
        {
            case (int)CalreVik.BLL.Services.Meta.MetadataInstances.MetadataGroupingTypesEnum.Alphabetic:
                groupedMetadata = metadataInstances.GroupBy(m => FieldValueStringHelper.SafeGetFirstLetter(m.GetMainLabel(), "#").ToUpper()).OrderBy(m => m.Key);
                break;
            default:
            case (int)CalreVik.BLL.Services.Meta.MetadataInstances.MetadataGroupingTypesEnum.MetadataType:
                groupedMetadata = metadataInstances.GroupBy(m => m.MetadataType.GetLabel()).OrderBy(m => m.Key);
                break;
        }

        // With text "cat", whole word gives \bcat\b and starts-with alone gives \bcat.
        Regex regexPattern = CreateRegexForOptions(postedData.text, postedData.caseSensitiveOption, postedData.startsWithOption, postedData.fullTextOption);
        var languageId = NavigationContextManager.ActiveLanguageId;
        var defaultLanguageId = _languageService.GetDefaultLanguageId();
        System.Threading.Tasks.Parallel.ForEach(groupedMetadata, relatedMetadata =>
        {
            var vm = new MetadataBlockViewModel(fieldValueEvaluator: fieldValueEvaluator, _metadataUrlProvider, this.ActiveUserRightsProvider, this.TagTransformationManager, this.FieldService, this.MetadataStructureWithRightsService);
            // Blocks receive the posted field ids rather than fields found by matching, as the
            // other action uses.
            vm.LoadForGuidedSearch(relatedMetadata.Key, relatedMetadata.ToList(), selectedFieldIds, regexPattern, languageId, defaultLanguageId, ContextAccessor);
            if (vm.MetadataList.Count > 0)
            {
                lock (model.MetadataBlocks)
                {
                    model.MetadataBlocks.Add(vm);
                }
            }
        });

        // Re-sorts because the parallel loop adds blocks in completion order.
        model.MetadataBlocks = model.MetadataBlocks.OrderBy(b => b.Header).ToList();

        var isAdvancedModuleAccessGranted = UserHasAccessToApplicationFeature("FunctionalityAccess_AdvancedModule", null, activeUserRights);
        model.ActiveMenuPath = isAdvancedModuleAccessGranted ? "Advanced module" : "Portal";

        return PartialView("_MetadataSearchResult", model);
    }

    ///<summary>Calculates regex based on the search params</summary>
    Regex CreateRegexForOptions(string content, bool respectCase, bool startWith, bool entireWord)
    {
        // Escaping makes the text literal, so "1+1" becomes 1\+1. Whole word takes precedence over
        // starts-with, and with neither set the pattern matches anywhere. Matching ignores case
        // unless respectCase is set.
        content = Regex.Escape(content);
        var options = respectCase ? RegexOptions.None : RegexOptions.IgnoreCase;
        var regex = entireWord ? new Regex("\\b" + content + "\\b", options) :
            startWith ? new Regex("\\b" + content, options) : new Regex(content, options);
        return regex;
    }
}
