/*
 * Turns the export pop-in's choices into an export file. PopInExport renders the pop-in, and
 * ExportFile posts its view model back. LoadExportParameter then resolves the metadata ids for the
 * page context, the domains to export, the destination path, the field evaluator and whether the
 * export runs asynchronously. ExportFile sends the result to the association service or the
 * metadata service and builds a JSON notification. A finished synchronous export also gets a link
 * to DownloadExportFile, which checks the path and streams the file. GetExportElementSuggestions
 * supplies the entity choices that the pop-in offers for each context.
 */
using CalreVik.Framework.Extensions;
using CalreVik.DAL.Criteria;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;

using CalreVik.Framework.Helpers;

using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Result;

using CalreVik.BLL.Core.Entities.Meta;

using CalreVik.Contracts.Constants.Stored_procedure;
using CalreVik.Front.BLL.Export;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Services.Search;

using System.Data;
using CalreVik.Front.UI.Areas.Common.Models.Export;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.FileSystem.Types;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using System.Text.Json;
using CalreVik.Framework.Criteria.FilterCriteria;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Framework.Export;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.Contracts.Constants;
using NLog;
using KendoFilterLogic = Kendo.Mvc.FilterCompositionLogicalOperator;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{

    [Area(nameof(Common))]
    public class ExportController : MetadataListFromStoredProcedureControllerBase
    {
        /// <summary>
        /// One logger shared by all instances; it records rejected or missing download paths and
        /// unknown export contexts.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Assigned in LoadExportParameter and handed to the ExportParameter there; it is not read
        /// anywhere else in this class.
        /// </summary>
        private IFieldValueEvaluator _fieldValueEvaluator;
        public ExportController() : base()
        {

        }
        /// <summary>
        /// Popin d'export
        /// </summary>
        /// <param name="originEntityId"></param>
        /// <param name="searchContent"></param>
        /// <param name="exportContextKey"></param>
        /// <returns></returns>
        public IActionResult PopInExport(long originEntityId, string searchContent, string exportContextKey, string exportEntityKey, FilterMenuElementEnum filterType, long? metadataInstanceId = null)
        {
            //on récupère les parametres de la popin
            var model = new ExportParameterViewModel();
            // The optional metadataInstanceId is not passed to Load; it is set on the model
            // afterwards so the partial view receives it too.
            model.Load(originEntityId, searchContent, exportContextKey, exportEntityKey, filterType);
            model.MetadataInstanceId = metadataInstanceId;
            return PartialView("~/Areas/Common/Views/Export/_PopIn.cshtml", model);
        }

        /// <summary>
        /// Méthode appelée lors du clic sur le bouton "Exporter" de la popin "PopInExport"
        /// </summary>
        /// <param name="parameter">Le viewModel consitué par les paramêtres saisis par l'utilisateur dans la popin</param>
        /// <returns></returns>
        public IActionResult ExportFile(ExportParameterViewModel exportParameter)
        {
            // All resolution (metadata ids, domains, file path, evaluator, async flag) is done
            // here, before any branch below reads the parameter.
            ExportParameter parameter = LoadExportParameter(exportParameter);
            string messageResult = "";
            string typeNotification = "";
            string entityName = "";

            ExportResult exportResult = null;


            // An empty id list never reaches an export service; it falls to the else branch and
            // returns a "warn" notification.
            if (parameter.MetadataInstanceIds.Any())
            {
                // AssociationList goes to the association export service, while MetadataList and
                // OssieModel share the metadata export service.
                if(exportParameter.ExportEntityKey == "AssociationList")
                {
                    exportResult = ExportAssociationService.GetExportForParameter(parameter);
                }else if(exportParameter.ExportEntityKey == "MetadataList" || exportParameter.ExportEntityKey == "OssieModel")
                {
                    exportResult = ExportMetadataService.GetExportForParameter(parameter);
                }
                // Fills the message, type and entity name through ref; entityName stays "" in
                // every case except a successful asynchronous export.
                PrepareNotificationFromResult(exportResult.Result, parameter, ref messageResult, ref typeNotification, ref entityName);

                // Only a synchronous Success or Warning result gets a download link; asynchronous
                // or failed exports fall through to the generic response below.
                if ((exportResult.Result == ExportResultEnum.Success ||
                exportResult.Result == ExportResultEnum.Warning) && !parameter.IsAsyncExport)
                {
                    //on prépare le lien de téléchargement
                    var exportFile = ExportFileService.GetById(exportResult.ExportFileId.Value);
                    // Rebuilds the file path from the stored file name and the creating user's id;
                    // a missing creation user id throws with the given message.
                    string filePath = ExportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId.GetValueOrThrow("Unable to resolve acting user"));
                    // The link carries the path as a query value; DownloadExportFile URL-decodes
                    // it and checks it with IsValidPath before touching the disk.
                    string downloadLink = Url.Action("DownloadExportFile", "Export", new { area = "Common", filePath = filePath });
                    var notification = new UserNotification(typeNotification, messageResult, null);
                    // The synchronous response is the only one with UrlExportFile, and IsAsync is
                    // false here.
                    return new JsonResult(new { Notification = notification, Result = typeNotification, IsAsync = false, UrlExportFile = downloadLink });
                }

            }
            else
            {
                // Message for an export context that resolved no metadata id.
                messageResult = UITranslationProvider.GetLabel("PopInParameterExport", "emptyRequestNotificationExportMessage");
                typeNotification = "warn";
            }
            // Passes entityName as the third value, so only the async-success notification carries
            // the extra async label.
            var userNotification = new UserNotification(typeNotification, messageResult, entityName);
            // IsAsync lets the client tell a queued export from a finished one that offers
            // no link.
            return new JsonResult(new { Notification = userNotification, Result = typeNotification, IsAsync = parameter.IsAsyncExport });
        }


        /// <summary>
        /// Maps the result and the async flag to a translation key and a notification type. Success
        /// with async gives "info", Success gives "success", Warning gives "warn", and anything
        /// else gives "error". A Warning on an async export still gives "warn", because the first
        /// branch requires Success.
        /// </summary>
        private void PrepareNotificationFromResult(ExportResultEnum result, ExportParameter parameter, ref string messageResult, ref string typeNotification, ref string entityName)
        {
            if (result == ExportResultEnum.Success && parameter.IsAsyncExport)
            {
                messageResult = UITranslationProvider.GetLabel("PopInParameterExport", "successRequestNotificationExportMessage");
                entityName = UITranslationProvider.GetLabel("PopInParameterExport", "asyncExportNotificationExportMessage");
                typeNotification = "info";
            }
            else if (result == ExportResultEnum.Success)
            {
                messageResult = UITranslationProvider.GetLabel("PopInParameterExport", "successNotificationExportMessage");
                typeNotification = "success";
            }
            else if (result == ExportResultEnum.Warning)
            {
                messageResult = UITranslationProvider.GetLabel("PopInParameterExport", "warnNotificationExportMessage");
                typeNotification = "warn";
            }
            else
            {
                messageResult = UITranslationProvider.GetLabel("PopInParameterExport", "errorRequestNotificationExportMessage");
                typeNotification = "error";
            }
        }
        public IActionResult DownloadExportFile(string filePath)
        {
            // Decodes the path that was encoded into the download link by Url.Action.
            string path = System.Web.HttpUtility.UrlDecode(filePath);

            // The path is checked before the existence test, so a rejected path gets 403 without
            // the file system being probed, and a valid but absent file gets 404.
            if (!ExportFilePathService.IsValidPath(path))
            {
                Logger.Error($"Invalid file path : {filePath}");
                return Forbid();
            }

            if (!FileManager.Exists(path))
            {
                Logger.Error($"file with path : {filePath} was not found");
                return NotFound();
            }


            // Reads the disk file and wraps it as an in-memory file with a generic binary MIME
            // type.
            IDiskFile file = FileManager.GetFile(path);

            IMemoryFile memoryFile = file.GetAsMemoryFile("application/octet-stream", true);

            // Rewinds the stream so File() sends the content from its start rather than from
            // wherever reading left it.
            memoryFile.FileContent.Position = 0;

            return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
        }

        /// <summary>
        /// Méthode appelée en cliquant sur l'option d'export de la sheet 
        /// </summary>
        /// <param name="contextKey">Context de la page</param>
        public IActionResult GetExportElementSuggestions(string contextKey, long? originEntityId)
        {
            // Builds the entity choices per context. Sheet contexts get no MetadataList.
            // AdvancedModuleGrid, AdvancedModuleSheet and PortalSheet get AssociationList. For
            // example, AdvancedModuleGrid yields MetadataList and AssociationList, while
            // PortalSheet yields AssociationList plus OssieModel when its origin is a
            // SemanticLayer item.
            List<SelectListItem> items = new List<SelectListItem>();
            if (contextKey != "AdvancedModuleSheet" && contextKey != "PortalSheet")
            {
                items.Add(new SelectListItem { Value = "MetadataList", Text = ExportEntityEnum.MetadataList.GetDescription() });
            }

            //si le context == AdvancedModule_sheet ou PortalSheet on ajoute l'option d'export de la liste des assocaitions.
            if (ContextEnableToExportListOfAssociation(contextKey))
            {
                items.Add(new SelectListItem { Value = "AssociationList", Text = ExportEntityEnum.AssociationList.GetDescription() });
            }

            // The null check short-circuits, so no origin id means no OssieModel option and no
            // database lookup.
            if (originEntityId != null && ContextEnableToOssieExport(contextKey, originEntityId.Value))
            {
                items.Add(new SelectListItem { Value = "OssieModel", Text = ExportEntityEnum.OssieModel.GetDescription() });
            }

            return Json(items);
        }

        /// <summary>
        /// True only for the three context keys that may export association lists.
        /// </summary>
        private bool ContextEnableToExportListOfAssociation(string contextKey)
        {
            return contextKey == "AdvancedModuleGrid"
                || contextKey == "AdvancedModuleSheet"
                || contextKey == "PortalSheet";
        }

        private bool ContextEnableToOssieExport(string contextKey, long originEntityId)
        {
            // Only a sheet's origin is a metadata item (a grid's is its type): the item is read for the sheets alone.
            return (contextKey == "AdvancedModuleSheet"
                        || contextKey == "PortalSheet")
                        && MetadataInstanceService.GetByIdFromDataBase(originEntityId).MetadataType.InternalName == "SemanticLayer";
        }

        /// <summary>
        /// Reads the language, rights, selected roles and user from the navigation context once,
        /// and reuses them for every later step of this build.
        /// </summary>
        private ExportParameter LoadExportParameter(ExportParameterViewModel parameter)
        {
            var activeLanguage = NavigationContextManager.ActiveLanguage;

            //call BLL
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            var user = NavigationContextManager.User;

            // Metadata ids are resolved before domains because GetExportedDomains reads the
            // DomainId field values of these ids in selected-metadata mode.
            var metadataIds = GetMetadataIdsFormExportContext(parameter, activeLanguage);

            // The evaluator is resolved per call and set to Portal consultation mode with the
            // current rights and user before it is stored in the parameter.
            _fieldValueEvaluator = GetService<IFieldValueEvaluator>();

            _fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rights), user);

            //on crée un repertoire que pour l'user

            string subFolderPath = $"{ parameter.ExportEntityKey }_{ parameter.ExportContextKey }";

            var exportedDomains = GetExportedDomains(parameter, metadataIds);

            // The destination path combines the subfolder (for example
            // "MetadataList_AdvancedModuleGrid"), the user id, the language ISO name and the
            // export type.
            string file = ExportFilePathService.GetFilePath(subFolderPath, user.Id.Value, activeLanguage.ISOName, parameter.ExportType);

            // ApplySort is true only when the posted filter object carries a sort.
            // FieldIdsToExport and FieldsIdForAssociation are copied as posted.
            var exportParameter = new ExportParameter()
            {
                MetadataInstanceIds = metadataIds,
                OriginEntityId = parameter.OriginEntityId,
                SearchContent = parameter.SearchContent,
                FieldIdsToExport = parameter.FieldsId,
                DestinationFilePath = file,
                ExportType = parameter.ExportType,
                ExportContextKey = parameter.ExportContextKey,
                ExportEntityKey = parameter.ExportEntityKey,
                IncludeEmptyValues = parameter.IncludeEmptyValues,
                FieldValueEvaluator = _fieldValueEvaluator,
                RoleIds = selectedRoleIds,
                ActingUserId = user.Id.Value,
                ActiveLanguage = activeLanguage,
                Rights = rights,
                ExportAllFields = parameter.ExtractAllFields,
                ExportTrackingFields = parameter.ExtractTrackingFields,
                ExportWorkflowState = parameter.ExtractWorkflowState,
                DomainIds = exportedDomains,
                ApplySort = parameter.FilterDTO?.Sort != null,
                FilterType = parameter.FilterType,
                FieldsIdForAssociation = parameter.FieldsIdForAssociation,
            };

            // Si l'entité Exportée est l'association faire l'export en asynchrone
            if (parameter.ExportEntityKey == "AssociationList")
            {
                // Association exports are always asynchronous, whatever their size.
                exportParameter.IsAsyncExport = true;
            }
            else
            {
                // The comparison is strict: with a threshold of 500, an export of 500 ids runs
                // synchronously and one of 501 runs asynchronously.
                var defaultThresholdAsyncExport = ApplicationSettingHelperService.GetDefaultThresholdAsyncExport();
                if (defaultThresholdAsyncExport < metadataIds.Count)
                {
                    exportParameter.IsAsyncExport = true;
                }
            }
            return exportParameter;
        }

        /// <summary>
        /// PortalSheet, DashboardStatisticsGrid and TagGrid use every active portal domain.
        /// AdvancedModuleGrid uses the grid's posted domains when that list is non-empty. Every
        /// other case, including an empty posted list, falls back to the single active domain.
        /// </summary>
        private List<long> GetContextDomainIds(ExportParameterViewModel parameter)
        {
            if (parameter.ExportContextKey == "PortalSheet" ||
                parameter.ExportContextKey == "DashboardStatisticsGrid" ||
                parameter.ExportContextKey == "TagGrid")
            {
                return NavigationContextManager.ActiveDomainsForPortal.ToList();
            }

            if (parameter.ExportContextKey == "AdvancedModuleGrid" && parameter.DomainIdsForGridContext.Count > 0)
            {
                return parameter.DomainIdsForGridContext;
            }

            return new List<long>() { NavigationContextManager.ActiveDomain.Id.Value };
        }

        /// <summary>
        /// Narrows the context domains to those being exported: by the DomainId values of selected
        /// metadata, or by DomainId criteria in the grid filter, or not at all.
        /// </summary>
        private List<long> GetExportedDomains(ExportParameterViewModel parameter, List<long> metadataIds)
        {
            var contextDomainIds = GetContextDomainIds(parameter);
            
            // Example: context domains {1,2,3} and DomainId field values "2" and "5" give {2},
            // since only domains present in both are kept.
            if (parameter.ExportSelectedMetadata)
            {
                // Every field with the internal name "DomainId" is included, so ids are gathered
                // for all of them.
                var fieldDomainsIds = FieldService.GetByInternalName("DomainId");

                var ids = fieldDomainsIds.Select(f => f.Id.Value).ToList();


                var fieldValueDomainIds = FieldValueSearchService.GetAllNonDeletedForMetadataIdsAndFieldIds(metadataIds, ids);

                // Field values are stored as strings and parsed with long.Parse, which throws on a
                // non-numeric value.
                var values = fieldValueDomainIds.Select(fv => long.Parse(fv.Value));
                return contextDomainIds.Intersect(values).ToList();
            }
            // With no filter posted, the context domains are exported unchanged.
            if (parameter.FilterDTO == null || parameter.FilterDTO.Filter == null)
            {
                return contextDomainIds;
            }
            // Keeps the top-level filter groups that contain at least one criterion on the
            // DomainId field.
            var multipleFilters = parameter.FilterDTO?.Filter?.Filters?.Where(mf => mf.Filters.Any(f => f.Field == "DomainId")).ToList();

            if (multipleFilters is not null && multipleFilters.Any())
            {
                // The first criterion of the first matching group always gives the first candidate
                // domain list.
                var firstMultipleFilterWithDomainId = multipleFilters.First();
                var firstFilter = firstMultipleFilterWithDomainId.Filters.First();
                var possibleDomainIdsForFirstFilter = GetFilteredDomainsForFilterCriteria(contextDomainIds, firstFilter);
                KendoFilterLogic? logicalOperator;
                // Three shapes are read. One group with two criteria combines them with that
                // group's logic. Two matching groups combine with the top-level logic, taking the
                // second group's last criterion. Any other shape uses the first criterion alone.
                if (firstMultipleFilterWithDomainId.Filters.Count == 2)
                {
                    logicalOperator = firstMultipleFilterWithDomainId.Logic;
                }
                else if (multipleFilters.Count == 2)
                {
                    logicalOperator = parameter.FilterDTO.Filter.Logic;
                    // Swapping in the last group makes GetPossibleDomainIdsForFilters read its
                    // last criterion as the second filter.
                    firstMultipleFilterWithDomainId = multipleFilters.Last();
                }
                else
                {
                    return possibleDomainIdsForFirstFilter;
                }

                // Example: context {1,2,3} and a group "DomainId eq 2 or DomainId eq 3" give {2} ∪
                // {3} = {2,3}.
                return GetPossibleDomainIdsForFilters(firstMultipleFilterWithDomainId, contextDomainIds, logicalOperator, possibleDomainIdsForFirstFilter);


            }

            return contextDomainIds;
        }

        private List<long> GetPossibleDomainIdsForFilters(MultipleFilterCriteria filterDomainIds, List<long> contextDomainsIds, KendoFilterLogic? logicalOperator, List<long> possibleDomainIdsForFirstFilter)
        {
            // The second filter is always the last criterion of the group passed in.
            var secondFilter = filterDomainIds.Filters.Last();
            var possibleDomainIdsForSecondFilter = GetFilteredDomainsForFilterCriteria(contextDomainsIds, secondFilter);

            // A missing logical operator is treated as Or.
            return LogicalOperatorTwoFilter(possibleDomainIdsForFirstFilter, possibleDomainIdsForSecondFilter, logicalOperator ?? KendoFilterLogic.Or);
        }

        /// <summary>
        /// Or gives the union and any other operator gives the intersection. For example, {1,2} and
        /// {2,3} give {1,2,3} under Or and {2} under And.
        /// </summary>
        private List<long> LogicalOperatorTwoFilter(List<long> possibleIdsForFirstFilter, List<long> possibleIdsForSecondFilter, KendoFilterLogic logicalOperator)
        {
            if (logicalOperator == KendoFilterLogic.Or)
            {
                return possibleIdsForFirstFilter.Union(possibleIdsForSecondFilter).Distinct().ToList();
            }
            return possibleIdsForFirstFilter.Intersect(possibleIdsForSecondFilter).Distinct().ToList();
        }

        /// <summary>
        /// IsEqualTo gives a one-element list holding the filter's id. IsNotEqualTo gives the
        /// context list without that id, so {1,2,3} with "neq 2" gives {1,3}. Any other operator
        /// returns the context list itself.
        /// </summary>
        private List<long> GetFilteredDomainsForFilterCriteria(List<long> contextDomainsIds, FilterCriteria firstDomainFilter)
        {
            var possibleDomainIdsForFirstFilter = contextDomainsIds;
            // The value is parsed before the operator is checked, so a non-numeric value throws
            // even for operators that ignore it.
            var selectedDomainIdForFirstFilter = long.Parse(firstDomainFilter.Value);

            if (firstDomainFilter.Operator == Kendo.Mvc.FilterOperator.IsEqualTo)
            {
                possibleDomainIdsForFirstFilter = new List<long>() { selectedDomainIdForFirstFilter };
            }else if(firstDomainFilter.Operator == Kendo.Mvc.FilterOperator.IsNotEqualTo)
            {
                possibleDomainIdsForFirstFilter = contextDomainsIds.Where(id => id != selectedDomainIdForFirstFilter).ToList();
            }
            return possibleDomainIdsForFirstFilter;
        }

        private List<long> GetMetadataIdsFormExportContext(ExportParameterViewModel parameter, ILanguage activeLanguage)
        {
            List<long> result = new List<long>();

            // && binds tighter than ||, so posted ids are used in two cases. The first is a grid
            // context exporting only selected rows. The second is a non-MetadataList entity
            // outside grid contexts. Both need a non-empty MetadataIds list.
            if (parameter.IsGridExportContext() && parameter.ExportSelectedMetadata && parameter.MetadataIds.Any() ||
            parameter.ExportEntityKey != "MetadataList" && !parameter.IsGridExportContext() && parameter.MetadataIds.Any())
            {
                result = parameter.MetadataIds;
            }
            else
            {
                switch (parameter.ExportContextKey)
                {
                    case "AdvancedModuleGrid":
                    case "DashboardStatisticsGrid":
                        // Grid contexts rerun the list query so that the export covers every row
                        // matching the grid filter, not just the visible page.
                        result = LoadMetadataWithStoredProcedure(parameter, activeLanguage);
                        break;
                    case "SimpleSearch":
                    case "AdvancedSearch":
                    case "DataMarketplaceSearch":
                    case "DataMarketplaceFilter":
                        // The two DataMarketplace contexts read the marketplace search results
                        // from session, and the other search contexts read the full-text results.
                        string sessionKeyToGetSearchResultsForExport = ("DataMarketplaceSearch" == parameter.ExportContextKey
                                                           || "DataMarketplaceFilter" == parameter.ExportContextKey)
                                                                    ? Front.BLL.Session.SessionKeys.DataMarketplaceMetadataSearchResult
                                                                    : Front.BLL.Session.SessionKeys.FullTextMetadataSearchResult;
                        var filteredMetadataIds = new List<long>();
                        // With no stored results, the list stays empty, and ExportFile then
                        // answers with the empty-request warning.
                        if (ContextAccessor.KeyExistsInSession(sessionKeyToGetSearchResultsForExport))
                        {
                            var searchResult = ContextAccessor.GetElementInSession<List<CalreVik.BLL.Services.Common.SearchResults.FilterableMetadataResult>>(sessionKeyToGetSearchResultsForExport);

                            // Each stored result is projected onto the five filter dimensions
                            // (domain, type, ranking, technology, metadata id) that the pop-in
                            // filters act on.
                            var filterableResults = searchResult.Select(r => new MetadataFiltrable()
                            {
                                DomainId = r.DomainId,
                                MetadataTypeId = r.MetadataTypeId,
                                MetadataId = r.MetadataId,
                                RankingId = r.RankingId,
                                TechnologyId = r.TechnologyId
                            }).ToList();
                            var metadataFilterParam = MetadataFilterService.GenerateMetadataFilterParameter(parameter.TagIdsFilter
                           , parameter.DomainIdsFilter, parameter.MetadataTypeIdsFilter, parameter.RankingIdsFilter, parameter.TechnologyIdsFilter);
                            var resultsFilteredIds = MetadataFilterService.ApplyFilter(filterableResults, metadataFilterParam).Select(r => r.MetadataId).ToList();

                            // Ids are taken from the session list in its stored order, keeping
                            // only those that survived the filter.
                            filteredMetadataIds = searchResult.Where(r => resultsFilteredIds.Contains(r.MetadataId)).Select(r => r.MetadataId).ToList();

                        }

                        result = filteredMetadataIds;
                        break;
                    // Works like the search case but filters only on tags, domains and types,
                    // passing null for ranking and technology.
                    case "AnalysisReport":
                        var export = new List<long>();
                        if (ContextAccessor.KeyExistsInSession(Front.BLL.Session.SessionKeys.AnalysisReportResult))
                        {
                            var searchResult = ContextAccessor.GetElementInSession<List<CalreVik.BLL.Services.Common.SearchResults.FilterableMetadataResult>>(Front.BLL.Session.SessionKeys.AnalysisReportResult);

                            var filterableResults = searchResult.Select(r => new MetadataFiltrable()
                            {
                                DomainId = r.DomainId,
                                MetadataTypeId = r.MetadataTypeId,
                                MetadataId = r.MetadataId
                            }).ToList();

                            var metadataFilterParam = MetadataFilterService.GenerateMetadataFilterParameter(parameter.TagIdsFilter
                            , parameter.DomainIdsFilter, parameter.MetadataTypeIdsFilter, null, null);
                            var resultsFilteredIds = MetadataFilterService.ApplyFilter(filterableResults, metadataFilterParam).Select(r => r.MetadataId).ToList();

                            export = searchResult.Where(r => resultsFilteredIds.Contains(r.MetadataId)).Select(r => r.MetadataId).ToList();
                        }
                        result = export;
                        break;
                    case "TagGrid":
                        result = LoadMetadataForTag(parameter, activeLanguage);

                        break;
                    case "ImpactAnalysis":
                        // Impact analysis always exports the posted ids as they are, even when
                        // that list is empty.
                        result = parameter.MetadataIds;
                        break;
                    default:
                        // An unknown context is logged and yields an empty list, which ExportFile
                        // reports as an empty request.
                        Logger.Error($"Unrecognized export context - Context : {parameter.ExportContextKey}");
                        break;
                }
            }
            return result;
        }

        private List<long> LoadMetadataForTag(ExportParameterViewModel parameter, ILanguage activeLanguage)
        {
            List<MetadataFiltrable> metadataFiltrables = new List<MetadataFiltrable>();
            // In this context the origin id is the tag whose assigned metadata is exported; a
            // missing id throws.
            long originEntityId = parameter.OriginEntityId.GetValueOrThrow();

            var domainIdsSelected = GetContextDomainIds(parameter);

            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

            var metadata = TagAssignmentManagementService.GetMetadataForTagId(originEntityId); // Récupérer les métadonnées pour le TagId

            foreach (var taggedMetadata in metadata)
            {
                var metadataDomainId = taggedMetadata.GetDomainId();
                // A tagged item is kept only if it has a domain inside the context domains. The
                // user must also hold a rights entry with that domain, one of the selected roles
                // and the item's metadata type.
                if (metadataDomainId != null
                    && domainIdsSelected.Contains(metadataDomainId.Value)
                    && rights.AllUserDomainRoleMetadataRights.Any(drmr =>
                        drmr.DomainId == metadataDomainId
                        && domainIdsSelected.Contains(drmr.DomainId.GetValueOrThrow())
                        && selectedRoleIds.Contains(drmr.RoleId.Value)
                        &&  taggedMetadata.MetadataTypeId == drmr.MetadataTypeId)
                        )
                        {
                    metadataFiltrables.Add(new MetadataFiltrable()
                    {
                        DomainId = metadataDomainId,
                        MetadataTypeLabel = taggedMetadata.MetadataType.GetLabel(activeLanguage),
                        MetadataId = taggedMetadata.Id,
                        MetadataMainLabel = taggedMetadata.GetMainLabel(activeLanguage.Id)
                    });
                }
            }
            // The type filter reads the MetadataTypeLabel column, and the label filter reads the
            // grid column named "MetadataLabel" but matches it against the main label.
            var idsFilteredOnType = ApplyStringFilter(parameter, metadataFiltrables, nameof(MetadataFiltrable.MetadataTypeLabel), mf => mf.MetadataTypeLabel);
            var idsFilteredOnMainLabel = ApplyStringFilter(parameter, metadataFiltrables, "MetadataLabel", mf => mf.MetadataMainLabel);

            // When both columns are filtered, an item must pass both. For example, type ids {4,7}
            // and label ids {7,9} give {7}.
            if (idsFilteredOnType != null && idsFilteredOnMainLabel != null)
            {
                idsFilteredOnType = idsFilteredOnType.Intersect(idsFilteredOnMainLabel).ToList();
            }
            else if (idsFilteredOnMainLabel != null)
            {
                idsFilteredOnType = idsFilteredOnMainLabel;
            }

            // When neither filter is given, every tag metadata that passed the rights check is
            // exported.
            if (idsFilteredOnType == null)
            {
                // OfType<long> drops any filtrable whose MetadataId is null.
                idsFilteredOnType = metadataFiltrables.Select(m => m.MetadataId).OfType<long>().ToList();
            }

            return idsFilteredOnType;

        }
        /// <summary>
        /// Reads at most two criteria for one field, with the same shapes as the domain filter. Null
        /// means no criterion for the field was found. Only MetadataFiltrable items
        /// produce ids.
        /// </summary>
        private List<long> ApplyStringFilter<T>(ExportParameterViewModel parameter, List<T> source, string fieldName, Func<T, string> valueSelector)
        {
            // Extraire les critères de filtre pour un champ spécifique
            var filterCriteria = parameter.FilterDTO?.Filter?.Filters?
                .Where(mf => mf.Filters.Any(f => f.Field == fieldName))
                .ToList(); 

            // Retourner null si aucun critère de filtre n'a été trouvé
            if (filterCriteria == null || !filterCriteria.Any())
            {
                // Null here tells the caller that the field is not filtered.
                return null;
            }

            // Récupérer le premier critère de filtre
            var firstCriteria = filterCriteria.First().Filters.First();

            // Appliquer le premier critère de filtre à la source et extraire les ID
            var idsFilteredOnType = source
                .Where(mf => firstCriteria.MatchString(valueSelector(mf)))
                .Select(m => (m as MetadataFiltrable)?.MetadataId)
                .OfType<long>()
                .ToList();

            // Si le premier critère contient deux filtres, appliquer aussi le second
            if (filterCriteria.First().Filters.Count == 2)
            {
                // Two criteria inside the first group are combined with that group's own logic.
                var logicalOperator = filterCriteria.First().Logic;
                var secondCriteria = filterCriteria.First().Filters.Last();

                // Filtrer à nouveau pour le second critère
                var idsFilteredonMainLabel = source
                    .Where(mf => secondCriteria.MatchString(valueSelector(mf)))
                    .Select(m => (m as MetadataFiltrable)?.MetadataId)
                    .OfType<long>()
                    .ToList();

                // A null group logic falls back to Or, so the two id lists are merged rather than
                // intersected.
                return LogicalOperatorTwoFilter(idsFilteredOnType, idsFilteredonMainLabel, logicalOperator ?? KendoFilterLogic.Or);
            }
            else if (filterCriteria.Count == 2)
            {
                // With two matching groups, the top-level logic joins them, and the second group's
                // last criterion is applied.
                var logicalOperator = parameter.FilterDTO.Filter.Logic;
                var secondCriteria = filterCriteria.Last().Filters.Last();

                // Filtrer à nouveau pour le second critère
                var idsFilteredonMainLabel = source
                    .Where(mf => secondCriteria.MatchString(valueSelector(mf)))
                    .Select(m => (m as MetadataFiltrable)?.MetadataId)
                    .OfType<long>()
                    .ToList();

                return LogicalOperatorTwoFilter(idsFilteredOnType, idsFilteredonMainLabel, logicalOperator ?? KendoFilterLogic.Or);
            }

            // Retourner la liste des ID filtrés
            return idsFilteredOnType;
        }

        /// <summary>
        /// Runs the list stored procedure in ALL mode for the grid's origin, scoped to the context
        /// domains and the role map for each metadata type. It then returns the MetadataId of every
        /// row.
        /// </summary>
        private List<long> LoadMetadataWithStoredProcedure(ExportParameterViewModel parameter, ILanguage activeLanguage)
        {
            var originEntityId = parameter.OriginEntityId.GetValueOrThrow();
            var rights = ActiveUserRightsProvider.GetNavigationRights(false);
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();

            var domainIdsSelected = GetContextDomainIds(parameter);

            // The last argument is true only for AdvancedModuleGrid, so DashboardStatisticsGrid
            // builds its map with false.
            Dictionary<long, List<long>> domainIdsAndRoleIdsForMetadataType = GetDomainIdsAndRoleIdsForMetadataType(domainIdsSelected, originEntityId, parameter.ExportContextKey == "AdvancedModuleGrid");

            MetadataInstanceListParameters metadataInstanceListParameters = GenerateParametersForStoredProcedure(originEntityId, domainIdsAndRoleIdsForMetadataType, StoredProcedureRequestModeEnum.ALL);

            if (parameter.FilterDTO != null)
            {
                // The grid's filter and sort are loaded only when a FilterDTO was posted;
                // otherwise the parameters stay as generated.
                metadataInstanceListParameters.LoadGridParameters(parameter.FilterDTO);
            }

            var results = MetadataInstanceService.GetFilteredAndSortedMetadataList(metadataInstanceListParameters);
            var metadataIds = LoadMetadataFromStoredProcedureResult(results);

            return metadataIds;
        }

        /// <summary>
        /// Reads one id per result row, in the row order returned by the stored procedure.
        /// </summary>
        private List<long> LoadMetadataFromStoredProcedureResult(MetadataInstancesList result)
        {
            var metadataIds = new List<long>();

            foreach (DataRow row in result.Results)
            {
                DataColumn metadataIdColumn = null;
                var columns = row.Table.Columns;
                // The column is found by its name "MetadataId" rather than by a fixed position, so
                // any column order in the result works.
                foreach (DataColumn column in columns)
                {
                    if (column.ColumnName == "MetadataId")
                    {
                        metadataIdColumn = column;
                        break;
                    }
                }
                // The cell is converted through its string form, so long.Parse accepts any numeric
                // column type the procedure returns.
                var metadataId = row[metadataIdColumn.Ordinal].ToString()!;
                long metadataIdAsLong = long.Parse(metadataId);

                metadataIds.Add(metadataIdAsLong);
            }
            return metadataIds;
        }
    }
}
