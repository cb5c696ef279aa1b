/*
 * Serves the export pop-in and the requests that follow it. It shows the parameter dialog, turns a
 * posted ExportParameterViewModel into an ExportParameter, and hands that to the metadata or
 * association export service. It then returns either a notification or a download link, and
 * streams the finished file back on request. LoadExportParameter must run first: it gathers the
 * metadata ids for the export context, the domains covered, the destination path and whether the
 * export runs asynchronously. Ids come from posted ids, a grid stored-procedure query, or search
 * results cached in session. DownloadExportFile only serves a path that matches the one rebuilt
 * for the acting user from the requested file name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Kendo.Mvc;
using CalreVik.Framework.Export;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Logging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Web;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Result;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Components.FileManagement;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Framework.Criteria.FilterCriteria;
using CalreVik.Framework.FileSystem;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core;
using CalreVik.BLL.Services.Export;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.Export;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.NavigationContext.Abstraction;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Export;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Front.UI.Models.Tag;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Routed under the Common area, which is the area ExportFile names when it builds the download
    /// link to DownloadExportFile.
    /// </summary>
    [Area(nameof(Common))]
    public class ExportController : CalreVikControllerBase
    {
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IExportMetadataService _exportMetadataService;
        private readonly IExportAssociationService _exportAssociationService;
        private readonly IExportFilePathService _exportFilePathService;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IExportFileService _exportFileService;
        private readonly IMetadataFilterService _metadataFilterService;
        private readonly IDomainService _domainService;
        private readonly ILanguageService _languageService;
        private readonly IFieldValueSearchService _fieldValueSearchService;
        private readonly IFieldService _fieldService;
        private readonly IFileManager _fileManager;

        /// <summary>
        /// Not injected: LoadExportParameter resolves it on each export request, sets its context,
        /// and passes it into the ExportParameter handed to the export services.
        /// </summary>
        private IFieldValueEvaluator _fieldValueEvaluator;

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public ExportController(IExportMetadataService exportMetadataService,
            IExportAssociationService exportAssociationService,
            IExportFilePathService exportFilePathService,
            IMetadataInstanceService metadataInstanceService,
            IUITranslationProvider uITranslationProvider,
            IApplicationSettingHelperService applicationSettingHelperService,
            IExportFileService exportFileService,
            IMetadataFilterService metadataFilterService,
            IDomainService domainService,
            ILanguageService languageService,
            IFieldValueSearchService fieldValueSearchService,
            IFieldService fieldService,
            IFileManager fileManager)
        {
            // Plain assignment of the injected services; the constructor does no work beyond
            // storing them.
            _exportMetadataService = exportMetadataService;
            _exportAssociationService = exportAssociationService;
            _exportFilePathService = exportFilePathService;
            _metadataInstanceService = metadataInstanceService;
            _uiTranslationProvider = uITranslationProvider;
            _applicationSettingHelperService = applicationSettingHelperService;
            _exportFileService = exportFileService;
            _metadataFilterService = metadataFilterService;
            _domainService = domainService;
            _languageService = languageService;
            _fieldValueSearchService = fieldValueSearchService;
            _fieldService = fieldService;
            _fileManager = fileManager;
        }

        #region Actions

        /// <summary>
        /// Builds the dialog model from the request values and renders the pop-in partial. The
        /// optional metadataInstanceId is copied onto the model after Load.
        /// </summary>
        public IActionResult PopInExport(long originEntityId, string searchContent, string exportContextKey, string exportEntityKey, long? metadataInstanceId = null)
        {
            var model = new ExportParameterViewModel();
            model.Load(originEntityId, searchContent, exportContextKey, exportEntityKey);
            model.MetadataInstanceId = metadataInstanceId;

            return PartialView("~/Areas/Common/Views/Export/_PopIn.cshtml", model);
        }

        /// <summary>
        /// Always answers with JSON. A download URL is added only when a synchronous export
        /// finishes with Success or Warned; every other outcome returns just the notification and
        /// the async flag.
        /// </summary>
        public IActionResult ExportFile(ExportParameterViewModel exportParameter)
        {
            // Runs the whole id, domain, path and async-threshold resolution before anything is
            // exported.
            var exportParameterStorage = LoadExportParameter(exportParameter);

            var messageResult = "";
            var typeNotification = "";
            var entityName = "";

            ExportResult exportResult = null;

            // With no metadata ids resolved, neither export service is called and the
            // empty-request warning label is returned instead.
            if (exportParameterStorage.MetadataInstanceIds.Any())
            {
                // The export entity key picks the service: "MetadataList" goes to the metadata
                // export and "AssociationList" to the association export.
                if (exportParameter.ExportEntityKey == "MetadataList")
                {
                    exportResult = _exportMetadataService.GetExportForParameter(exportParameterStorage);
                }
                else if (exportParameter.ExportEntityKey == "AssociationList")
                {
                    exportResult = _exportAssociationService.GetExportForParameter(exportParameterStorage);
                }

                // Maps the export result onto the ref strings that the notifications below are
                // built from.
                PrepareNotificationFromResult(exportResult.Result, exportParameterStorage, ref messageResult, ref entityName, ref typeNotification);

                // Asynchronous exports are only announced here. For a synchronous success or
                // warning, the export file record is read back and its filename plus creator id
                // give the URL path.
                if ((exportResult.Result == ExportResultEnum.Success || exportResult.Result == ExportResultEnum.Warned) && !exportParameterStorage.IsAsyncExport)
                {
                    var exportFile = _exportFileService.GetById(exportResult.ExportFileId!.Value);
                    // GetValueOrThrow raises an error when the export file has no creation user
                    // id, so no link is built without one.
                    var urlPath = _exportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId.GetValueOrThrow("Unable to resolve acting user"));

                    // Url.Action wraps the path as a query value of DownloadExportFile in the
                    // Common area, so the client downloads through that action.
                    var filePath = Url.Action("DownloadExportFile", "Export", new { area = "Common", filePath = urlPath });
                    var userNotification = new UserNotification(entityName, messageResult);
                    return new JsonResult(new { EntityNotification = userNotification, EntityExportedName = entityName, IsAsyncExport = false, FilePath = filePath });
                }
            }
            else
            {
                messageResult = _uiTranslationProvider.GetLabel("PopInParameterExport", "emptyRequestNotificationExportMessage");
                entityName = "warn";
            }

            // Reached for async exports, error results and empty requests; typeNotification stays
            // empty in the empty-request case.
            var notification = new UserNotification(entityName, messageResult, typeNotification);
            return new JsonResult(new { EntityNotification = notification, EntityExportedName = entityName, IsExportAsync = exportParameterStorage.IsAsyncExport });

        }

        /// <summary>
        /// The success case for an asynchronous export gets the "info" type plus a separate async
        /// label, because the file is not ready yet. Otherwise Success maps to "success", Warned to
        /// "warn" and any other result to the error label with type "error".
        /// </summary>
        private void PrepareNotificationFromResult(ExportResultEnum result, ExportParameter parameter, ref string messageResult, ref string typeNotification, ref string entityName)
        {
            if (result == ExportResultEnum.Success && parameter.IsAsyncExport)
            {
                messageResult = _uiTranslationProvider.GetLabel("PopInParameterExport", "successRequestNotificationExportMessage");
                entityName = _uiTranslationProvider.GetLabel("PopInParameterExport", "asyncExportNotificationExportMessage");
                typeNotification = "info";
            }
            else
            {
                if (result == ExportResultEnum.Success)
                {
                    messageResult = _uiTranslationProvider.GetLabel("PopInParameterExport", "successNotificationExportMessage");
                    typeNotification = "success";
                }
                else if (result == ExportResultEnum.Warned)
                {
                    messageResult = _uiTranslationProvider.GetLabel("PopInParameterExport", "warnNotificationExportMessage");
                    typeNotification = "warn";
                }
                else
                {
                    messageResult = _uiTranslationProvider.GetLabel("PopInParameterExport", "errorRequestNotificationExportMessage");
                    typeNotification = "error";
                }
            }
        }
        
        /// <summary>
        /// Streams a previously generated export file. The incoming path is URL-decoded first
        /// because ExportFile sent it as a query value.
        /// </summary>
        public IActionResult DownloadExportFile(string filePath)
        {
            var requestedPath = HttpUtility.UrlDecode(filePath);
            var actualPath = ResolveExportFilePath(requestedPath);

            // Both an unresolvable path and a missing file are logged and answered with 404.
            if (actualPath == null || !_fileManager.Exists(actualPath))
            {
                Logger.Error("file with path : " + filePath + " was not found");
                return NotFound();
            }
            
            // The whole file is loaded into memory and returned as a FileResult with its stored
            // MIME type and file name.
            IDiskFile diskFile = _fileManager.GetFile(actualPath);
            IMemoryFile memoryFile = diskFile.GetAsMemoryFile();
            // Rewinds the content stream so the response writes the file from its first byte.
            memoryFile.FileContent.Position = 0;

            return File(memoryFile.FileContent, memoryFile.FileMIMEType!, memoryFile.Filename);
        }

        /// <summary>
        /// Returns the expected export path only when the requested path points at exactly that
        /// location, and returns null otherwise.
        /// </summary>
        private string? ResolveExportFilePath(string? requestedPath)
        {
            var fileName = Path.GetFileName(requestedPath);
            // An empty file name, "." or ".." cannot name an export file, so the request is
            // rejected before any lookup.
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            {
                return null;
            }

            // Only the bare file name is reused: the full expected path is rebuilt from it and the
            // acting user's id.
            var actingUser = (IUserInfos)NavigationContextManager.User;
            var expectedPath = _exportFilePathService.GetFilePathFromFilename(fileName, actingUser.Id!.Value);

            // Both paths are normalised with Path.GetFullPath and compared ignoring case. A
            // requested path with extra directories or ".." segments resolves elsewhere and yields
            // null.
            return string.Equals(Path.GetFullPath(requestedPath!), Path.GetFullPath(expectedPath), StringComparison.OrdinalIgnoreCase)
                ? expectedPath
                : null;
        }

        /// <summary>
        /// Returns the export kinds a context offers as select items. For example,
        /// "AdvancedModuleGrid" gets both lists, "PortalSheet" gets only the association list and
        /// "SimpleSearch" only the metadata list.
        /// </summary>
        public IActionResult GetExportElementSuggestions(string contextKey)
        {
            var suggestions = new List<SelectListItem>();

            if (contextKey != "AdvancedModuleSheet" && contextKey != "PortalSheet")
            {
                // The label key is the lowercased entity key plus a suffix, such as
                // "metadatalistEntitiesExportedLabel".
                var metadataListSuggestion = new SelectListItem { Value = "MetadataList", Text = _uiTranslationProvider.GetLabel(TranslationsKeys.KeyedElementsGroups.ButtonExportSuggestion, "MetadataList".ToLower() + "EntitiesExportedLabel") };
                suggestions.Add(metadataListSuggestion);
            }


            if (ContextEnableToExportListOfAssociation(contextKey))
            {
                var associationListSuggestion = new SelectListItem { Value = "AssociationList", Text = _uiTranslationProvider.GetLabel(TranslationsKeys.KeyedElementsGroups.ButtonExportSuggestion, "AssociationList".ToLower() + "EntitiesExportedLabel") };
                suggestions.Add(associationListSuggestion);
            }

            return Json(suggestions);
        }

        /// <summary>
        /// The three contexts in which an association list export can be requested;
        /// LoadExportParameter forces those exports to run asynchronously.
        /// </summary>
        private bool ContextEnableToExportListOfAssociation(string contextKey)
        {
            return contextKey == "AdvancedModuleGrid" || contextKey == "AdvancedModuleSheet" || contextKey == "PortalSheet";
        }
        #endregion

        #region ExportParameter

        /// <summary>
        /// Collects the user's language, rights, selected roles and identity from the navigation
        /// context and builds the parameter object the export services consume.
        /// </summary>
        private ExportParameter LoadExportParameter(ExportParameterViewModel parameter)
        {
            var activeLanguage = NavigationContextManager.ActiveLanguage;
            var rights = ActiveUserRightsProvider.GetNavigationRights();
            var roleIds = NavigationContextManager.SelectedRoleIds.ToList();
            var actingUser = (IUserInfos)NavigationContextManager.User;

            // Metadata ids are resolved first, because the domain calculation and the async
            // threshold both depend on them.
            var metadataIds = GetMetadataIdsFormExportContext(parameter, activeLanguage);

            // The evaluator is configured for card view with the current user's rights before the
            // export services use it to read field values.
            _fieldValueEvaluator = GetService<IFieldValueEvaluator>();

            _fieldValueEvaluator.SetContext(MetadataConsultationModes.CardView, new UserRights(rights), actingUser);

            // The export context joins entity and context keys, for example
            // "MetadataList_AdvancedModuleGrid", and feeds the destination path.
            var exportContext = parameter.ExportEntityKey + "_" + parameter.ExportContextKey;

            var ExportedDomainIds = GetExportedDomains(parameter, metadataIds);

            var filePath = _exportFilePathService.GetFilePath(exportContext, actingUser.Id!.Value, activeLanguage.ISOName, parameter.ExportType);

            // ApplySort is set only when the posted grid filter carries a sort; a missing
            // FilterDTO leaves it false.
            var exportDataTableParameter = new ExportParameter
            {
                MetadataInstanceIds = metadataIds,
                OriginEntityId = parameter.OriginEntityId,
                SearchContent = parameter.SearchContent,
                FieldIdsToExport = parameter.FieldsId,
                DestinationFilePath = filePath,
                ExportType = parameter.ExportType,
                ExportContextKey = parameter.ExportContextKey,
                ExportEntityKey = parameter.ExportEntityKey,
                FieldValueEvaluator = _fieldValueEvaluator,
                RoleIds = roleIds,
                ActingUserId = actingUser.Id!.Value,
                ActiveLanguageId = activeLanguage.Id!.Value,
                Rights = rights,
                ExportAllFields = parameter.ExtractAllFields,
                ExportTrackingFields = parameter.ExtractTrackingFields,
                ExportWorkflowState = parameter.ExtractWorkflowState,
                DomainIds = ExportedDomainIds,
                ApplySort = parameter.FilterDTO?.Sort != null
            };

            // Association exports are always asynchronous, whatever their size.
            if (parameter.ExportEntityKey == "AssociationList")
            {
                exportDataTableParameter.IsAsyncExport = true;
            }
            else
            {
                // Metadata exports become asynchronous only when the id count exceeds the
                // configured threshold. With a threshold of 500, 501 ids run asynchronously and
                // 500 run synchronously.
                var thresholdAsyncExport = _applicationSettingHelperService.GetDefaultThresholdAsyncExport();
                if (thresholdAsyncExport < metadataIds.Count)
                {
                    exportDataTableParameter.IsAsyncExport = true;
                }
            }

            return exportDataTableParameter;
        }

        /// <summary>
        /// Recalcul des domaines des métadonnées à exporter pour le champ DomainId
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="metadataIds"></param>
        /// <returns></returns>
        private List<long> GetExportedDomains(ExportParameterViewModel parameter, List<long> metadataIds)
        {
            // Portal sheet and statistics grid exports start from all domains active in the
            // portal; every other context starts from the single active domain.
            var contextDomainIds = parameter.ExportContextKey == nameof(ExportContextKeyEnum.PortalSheet)
                                                || parameter.ExportContextKey == nameof(ExportContextKeyEnum.DashboardStatisticsGrid)
                                    ? NavigationContextManager.ActiveDomainsForPortal
                                                  .ToList()
                                    : new List<long> { NavigationContextManager.ActiveDomain!.Id!.Value };

            // When specific rows were selected, their domains are read from the stored values of
            // fields whose internal name is "DomainId". Each value is parsed as a long and kept
            // only if it is also a context domain.
            if (parameter.ExportSelectedMetadata)
            {
                var fields = _fieldService.GetByInternalName("DomainId");
                var fieldsIds = fields.Select(f => f.Id!.Value).ToList();

                var metadataFieldValues = _fieldValueSearchService.GetAllNonDeletedForMetadataIdsAndFieldIds(metadataIds, fieldsIds);
                var metadataDomainIds = metadataFieldValues.Select(fv => long.Parse(fv.Value));

                return contextDomainIds.Intersect(metadataDomainIds)
                                    .ToList();
            }

            // Without a grid filter, the export covers all context domains.
            if (parameter.FilterDTO is not { Filter: { } })
            {
                return contextDomainIds;
            }

            // Keeps the top-level filter groups that contain at least one criterion on "DomainId".
            var listOfMfFilteringDomainIds = parameter.FilterDTO.Filter.Filters
                    .Where(mf => mf.Filters.Any(f => f.Field == "DomainId"))
                    .ToList();


            if (!listOfMfFilteringDomainIds.Any())
            {
                return contextDomainIds;
            }

            // Example with context domains [1,2,3]: a first criterion "DomainId not equal 2"
            // narrows the list to [1,3].
            var multipleFilterForDomainId = listOfMfFilteringDomainIds.First();
            var firstDomainFilter = multipleFilterForDomainId.Filters.First();

            var possibleDomainIdsForFirstFilter = GetFilteredDomainsForFilterCriteria(contextDomainIds, firstDomainFilter);
            FilterCompositionLogicalOperator? logicalOperator;

            // A group with exactly two criteria is combined using its own logic. Otherwise, two
            // matching groups combine the first criterion of the first group with the last
            // criterion of the second, using the top-level logic. Any other shape keeps only the
            // first criterion's result.
            if (multipleFilterForDomainId.Filters.Count == 2)
            {
                logicalOperator = multipleFilterForDomainId.Logic;
            }
            else if (listOfMfFilteringDomainIds.Count == 2)
            {
                logicalOperator = parameter.FilterDTO.Filter.Logic;
                multipleFilterForDomainId = listOfMfFilteringDomainIds.Last();
            }
            else
            {
                return possibleDomainIdsForFirstFilter;
            }

            return GetPossibleDomainIdsForFilters(multipleFilterForDomainId, contextDomainIds, logicalOperator, possibleDomainIdsForFirstFilter);
        }

        /// <summary>
        /// Evaluates the last criterion of the given group against the context domains and merges
        /// it with the first result. Continuing the example, [1,3] with "DomainId equal 3" gives
        /// [1,3] under Or and [3] under And.
        /// </summary>
        private List<long> GetPossibleDomainIdsForFilters(MultipleFilterCriteria filterDomainIds, List<long> contextDomainsIds, FilterCompositionLogicalOperator? logicalOperator, List<long> possibleDomainIdsForFirstFilter)
        {
            var secondDomainFilter = filterDomainIds.Filters.Last();
            var possibleDomainIdsForSecondFilter = GetFilteredDomainsForFilterCriteria(contextDomainsIds, secondDomainFilter);

            return logicalOperator == FilterCompositionLogicalOperator.Or
                    ? possibleDomainIdsForFirstFilter.Union(possibleDomainIdsForSecondFilter).Distinct().ToList()
                    : possibleDomainIdsForFirstFilter.Intersect(possibleDomainIdsForSecondFilter).Distinct().ToList();
        }

        /// <summary>
        /// Turns one DomainId criterion into a domain list. Equality returns just the selected id,
        /// without checking it against the context. Inequality removes that id from the context
        /// domains, and any other operator leaves them unchanged. long.Parse throws when the
        /// criterion value is not numeric.
        /// </summary>
        private List<long> GetFilteredDomainsForFilterCriteria(List<long> contextDomainsIds, FilterCriteria firstDomainFilter)
        {
            var possibleDomainIdsforFirstFilter = contextDomainsIds;
            var selectedDomainIdForFirstFilter = long.Parse(firstDomainFilter.Value);

            if (firstDomainFilter.Operator == FilterOperator.IsEqualTo)
            {
                possibleDomainIdsforFirstFilter = new List<long> { selectedDomainIdForFirstFilter };
            }
            else if (firstDomainFilter.Operator == FilterOperator.IsNotEqualTo)
            {
                possibleDomainIdsforFirstFilter = contextDomainsIds.Where(id => id != selectedDomainIdForFirstFilter).ToList();
            }

            return possibleDomainIdsforFirstFilter;
        }

        /// <summary>
        /// Picks the ids to export, in priority order: explicitly posted ids when the context
        /// allows them, then a context-specific source. Unknown contexts are logged and yield an
        /// empty list.
        /// </summary>
        private List<long> GetMetadataIdsFormExportContext(ExportParameterViewModel parameter, ILanguage activeLanguage)
        {
            var metadataIds = new List<long>();

            // Posted ids win for a grid export of selected rows, and for a non-grid context whose
            // entity is not "MetadataList". In both cases the posted list must be non-empty.
            if ((parameter.IsGridExportContext()
                        && parameter.ExportSelectedMetadata
                        && parameter.MetadataIds.Any())
                  || (parameter.ExportEntityKey != "MetadataList"
                        && !parameter.IsGridExportContext()
                        && parameter.MetadataIds.Any()))
            {
                metadataIds = parameter.MetadataIds;
                return metadataIds;
            }

            switch (parameter.ExportContextKey)
            {
                case nameof(ExportContextKeyEnum.AdvancedModuleGrid):
                    metadataIds = LoadMetadataWithStoredProcedure(parameter, activeLanguage);
                    break;

                case nameof(ExportContextKeyEnum.DashboardStatisticsGrid):
                    metadataIds = LoadMetadataWithStatisticStoredProcedure(parameter, activeLanguage);
                    break;

                // Both search contexts read the full-text result cached in session, so nothing is
                // exported if no search has stored one yet.
                case nameof(ExportContextKeyEnum.SimpleSearch):
                case nameof(ExportContextKeyEnum.AdvancedSearch):
                    var metadataIdsFull = new List<long>();

                    if (ContextAccessor.KeyExistsInSession(SessionKeys.FullTextMetadataSearchResult))
                    {
                        var currentResult = ContextAccessor.GetElementInSession<List<FullTextSearchMetadataInstanceResult>>(SessionKeys.FullTextMetadataSearchResult);
                        // The cached rows are reduced to domain, type and id so the tag, domain
                        // and type filters posted with the request can be applied to them.
                        var resultFiltrable = currentResult.Select(r => new MetadataFiltrable { DomainId = r.DomainId, MetadataTypeId = r.MetadataTypeId, MetadataId = r.MetadataId }).ToList();

                        var metadataFilterParameterFull = _metadataFilterService.GenerateMetadataFilterParameter(parameter.TagIdsFilter, parameter.DomainIdsFilter, parameter.MetadataTypeIdsFilter);
                        var resultsFilteredIdsFull = _metadataFilterService.ApplyFilter(resultFiltrable, metadataFilterParameterFull).Select(r => r.MetadataId).ToList();
                        // The filtered ids are taken back in the order of the cached search
                        // result, not the order the filter service returns.
                        metadataIdsFull = currentResult.Where(r => resultsFilteredIdsFull.Contains(r.MetadataId)).Select(r => r.MetadataId).ToList();
                    }


                    metadataIds = metadataIdsFull;

                    break;

                // Same filtering as the search contexts, applied to the AI search result cached as
                // card view models; their nullable ids are unwrapped with Value.
                case nameof(ExportContextKeyEnum.AiSearch):

                    var metadataIdsAi = new List<long>();

                    if (ContextAccessor.KeyExistsInSession(SessionKeys.AiMetadataSearchResult))
                    {
                        var currentResultAi = ContextAccessor.GetElementInSession<List<MetadataCardViewModel>>(SessionKeys.AiMetadataSearchResult);
                        var resultFiltrable = currentResultAi.Select(r => new MetadataFiltrable { DomainId = r.DomainId, MetadataTypeId = r.MetadataTypeId, MetadataId = r.MetadataId }).ToList();

                        var metadataFilterParameterAi = _metadataFilterService.GenerateMetadataFilterParameter(parameter.TagIdsFilter, parameter.DomainIdsFilter, parameter.MetadataTypeIdsFilter);
                        var resultsFilteredIdsAi = _metadataFilterService.ApplyFilter(resultFiltrable, metadataFilterParameterAi).Select(r => r.MetadataId).ToList();
                        metadataIdsAi = currentResultAi.Where(r => resultsFilteredIdsAi.Contains(r.MetadataId)).Select(r => r.MetadataId!.Value).ToList();
                    }


                    metadataIds = metadataIdsAi;

                    break;

                // Same filtering again, applied to the analysis report result cached in session.
                case nameof(ExportContextKeyEnum.AnalysisReport):

                    var metadataIdsReport = new List<long>();

                    if (ContextAccessor.KeyExistsInSession(SessionKeys.AnalysisReportResult))
                    {
                        var currentResultReport = ContextAccessor.GetElementInSession<List<MetadataCardViewModel>>(SessionKeys.AnalysisReportResult);
                        var resultFiltrable = currentResultReport.Select(r => new MetadataFiltrable { DomainId = r.DomainId, MetadataTypeId = r.MetadataTypeId, MetadataId = r.MetadataId }).ToList();

                        var metadataFilterParameterReport = _metadataFilterService.GenerateMetadataFilterParameter(parameter.TagIdsFilter, parameter.DomainIdsFilter, parameter.MetadataTypeIdsFilter);
                        var resultsFilteredIdsReport = _metadataFilterService.ApplyFilter(resultFiltrable, metadataFilterParameterReport).Select(r => r.MetadataId).ToList();
                        metadataIdsReport = currentResultReport.Where(r => resultsFilteredIdsReport.Contains(r.MetadataId)).Select(r => r.MetadataId!.Value).ToList();
                    }

                    metadataIds = metadataIdsReport;

                    break;

                // Tag grid exports take every id of the tagged metadata cached in session, without
                // applying the request's filters.
                case nameof(ExportContextKeyEnum.TagGrid):
                    var metadataIdsTag = new List<long>();

                    if (ContextAccessor.KeyExistsInSession(SessionKeys.TagMetadata))
                    {
                        var currentResult = ContextAccessor.GetElementInSession<List<TaggedMetadataGridViewModel>>(SessionKeys.TagMetadata);
                        metadataIdsTag = currentResult.Select(mt => mt.Id).ToList();
                    }

                    metadataIds = metadataIdsTag;

                    break;

                // Impact analysis exports use the posted ids as they are, even when that list is
                // empty.
                case nameof(ExportContextKeyEnum.ImpactAnalysis):
                    {
                        metadataIds = parameter.MetadataIds;
                        break;
                    }
                default:

                    Logger.Error($"Unrecognized export context - Context : {parameter.ExportContextKey}");

                    break;
            }

            return metadataIds;
        }

        /// <summary>
        /// Get the metadataIds list from the grid criteria
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="activeLanguage"></param>
        /// <returns></returns>
        private List<long> LoadMetadataWithStoredProcedure(ExportParameterViewModel parameter, ILanguage activeLanguage)
        {
            // Lists the metadata of one type in the active domain, for the roles active in that
            // domain. GetValueOrThrow fails when OriginEntityId is missing.
            var activeDomain = NavigationContextManager.ActiveDomain!.Id;
            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain;

            var metadataParameters = new MetadataInstanceListParameters(_domainService, _languageService)
            {
                DomainId = activeDomain!.Value,
                RoleIds = activeRoleIds.ToList(),
                LanguageId = activeLanguage.Id!.Value,
                MetadataTypeId = parameter.OriginEntityId.GetValueOrThrow()
            };

            // Without a FilterDTO, the stored procedure runs with its default grid parameters, so
            // the whole type in that domain is listed.
            if (parameter.FilterDTO is not null)
            {
                metadataParameters.LoadGridParameters(parameter.FilterDTO);
            }

            var currentResult = _metadataInstanceService.GetFilteredAndSortedMetadataList(metadataParameters);

            return LoadMetadataFromStoredProcedureResult(currentResult);
        }

        /// <summary>
        /// Get the metadataIds list from the statistic grid criteria
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="activeLanguage"></param>
        /// <returns></returns>
        private List<long> LoadMetadataWithStatisticStoredProcedure(ExportParameterViewModel parameter, ILanguage activeLanguage)
        {
            var domainIdsInActiveStatisticsPortal = NavigationContextManager.ActiveDomainsForPortal;
            var activeRoleIds = NavigationContextManager.SelectedRoleIds;
            var activeUserRights = ActiveUserRightsProvider.GetNavigationRights();
            // Keeps the domains where one of the user's selected roles may read this metadata
            // type. Those are then intersected with the domains active in the statistics portal.
            var domainIds = activeUserRights.AllUserDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == parameter.OriginEntityId.GetValueOrThrow() && drmr.AllowRead
                && activeRoleIds.Contains(drmr.RoleId!.Value)).Select(drmr => drmr.DomainId!.Value).Distinct();

            var metadataParameters = new MetadataInstanceListForStatisticsParameters(_domainService, _languageService)
            {
                MetadataTypeId = parameter.OriginEntityId.GetValueOrThrow(),
                LanguageId = activeLanguage.Id!.Value,
                DomainIds = domainIdsInActiveStatisticsPortal.Intersect(domainIds).ToList()
            };

            if (parameter.FilterDTO is not null)
            {
                metadataParameters.LoadGridParameters(parameter.FilterDTO);
            }

            var currentResult = _metadataInstanceService.GetMetadataListForStatistics(metadataParameters);

            return LoadMetadataFromStoredProcedureResult(currentResult);
        }

        /// <summary>
        /// Reads the "MetadataId" column of every row and returns the parsed ids in row order. The
        /// result is expected to carry a column with exactly that name.
        /// </summary>
        private List<long> LoadMetadataFromStoredProcedureResult(MetadataInstancesList result)
        {
            var metadataIds = new List<long>();

            foreach (DataRow row in result.Results)
            {
                DataColumn? metadataIdColumn = null;
                var columns = row.Table.Columns;

                // The column is searched by name again for every row, stopping at the first exact,
                // case-sensitive match.
                foreach (DataColumn column in columns)
                {
                    if (column.ColumnName != "MetadataId")
                    {
                        continue;
                    }

                    metadataIdColumn = column;

                    break;
                }

                // The cell is read as text and parsed with long.Parse, so a non-numeric or empty
                // value throws.
                var stringMetadataId = row[metadataIdColumn!.Ordinal].ToString();
                var metadataId = long.Parse(stringMetadataId!);

                metadataIds.Add(metadataId);
            }

            return metadataIds;
        }

        #endregion
    }
}
