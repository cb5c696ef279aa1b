/*
 * Runs element discovery against a schedule connection through the connectivity API and turns the
 * responses into the import screen's tree, grid or error views. DiscoverElementsWithConnection
 * rebuilds a saved connection's technology, agent and setting parameters into an import model and
 * hands it to DiscoverElements. DiscoverExtendElements and DiscoverExtendFlowTableElements ask the
 * API to expand one node, idExtended. The result is either appended as children of that node,
 * through GetAllChildren and GenerateModelAfterExtendDiscover, or laid out as a column grid by
 * GenerateModelTableAfterExtendDiscover. LinkConnectionToSchedule links a connection to a
 * schedule, then deletes the settings the schedule setting service returns for it.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Net.GenericHttpClient;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RenderingHelper;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Connection;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;

using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    public partial class ScheduleController : CalreVikControllerBase
    {
        #region Public methods

        [HttpPost]
        public async Task<IActionResult> DiscoverElementsWithConnection(long scheduleConnectionSelected)
        {
            // Any exception from the lookups, the nullable unwraps or DiscoverElements is logged
            // and answered with a DiscoverElementsResultViewModel whose IsComplete is false, so
            // the client gets the same JSON shape on failure as on success.
            try
            {
                var scheduleConnector = this.ScheduleConnectorService.GetById(scheduleConnectionSelected);

                // ScheduleTechnologyId and AgentId are nullable, and .Value throws
                // InvalidOperationException for a connector without them, which lands in the catch
                // below.
                var scheduleTechnologySelectedId = scheduleConnector.ScheduleTechnologyId.Value;

                var scheduleSettings = this.ScheduleSettingService.GetByConnector(scheduleConnector.Id.Value);

                var settingsValues = this.GetsettingsValueBySettingDefinitionIdKeyAndAgentId(scheduleConnectionSelected);

                // Each stored setting becomes a pair keyed by its SettingKey, which is the form
                // the connectivity API receives; a null value stays null instead of becoming a
                // string.
                var settingValues = settingsValues.Select(s => new ConnectivityParameters(s.SettingDefinition.SettingKey, s.settingValue?.ToString()))?.ToList();

                var scheduleAgentSelectedId = scheduleConnector.AgentId!.Value;

                var scheduleTechnology = this.ScheduleTechnologyService.GetById(scheduleTechnologySelectedId);

                var scheduleImportActionModel = new ScheduleImportActionViewModel(this.ContextAccessor)
                {
                    ScheduleConnectionSelected = scheduleConnectionSelected,
                    ScheduleTechnologySelected = scheduleTechnologySelectedId,
                    ScheduleTechnologyName = scheduleTechnology.InternalName,
                    ScheduleTechnologyCategory = scheduleTechnology.CategoryInternalName,
                    ScheduleAgentSelected = scheduleAgentSelectedId
                };

                // The action's response is whatever DiscoverElements returns; this method only
                // supplies the rebuilt model and the connection's parameters.
                var viewResponse = await DiscoverElements(scheduleImportActionModel, settingValues);
                return viewResponse;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error while DiscoverElementsWithConnection");

                var errorModel = new DiscoverElementsErrorModel()
                {
                    ErrorTitle = this.UITranslationProvider.GetLabel("ConnectivityApi.Errors", "connectionError"),
                    ErrorDetail = this.UITranslationProvider.GetLabel("ConnectivityApi.Errors", "requestFailure"),
                };

                // The error partial is rendered to a string so it can travel in the JSON Html
                // property for the client to insert.
                var htmlException = await this.RenderViewAsync("_DiscoverElementsError", errorModel);

                return Json(new DiscoverElementsResultViewModel()
                {
                    IsComplete = false,
                    Html = htmlException
                });
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult LinkConnectionToSchedule(long scheduleId, long connectionId)
        {
            // The link is saved before any setting is deleted, so a failure in the loop below
            // leaves the link in place with some settings still present.
            this.SchedulesManagementService.LinkConnectionToSchedule(scheduleId, connectionId);

            var scheduleSettings = this.ScheduleSettingService.GetByScheduleWithoutOnlyForTechnicalAdmin(scheduleId);

            foreach (var scheduleSetting in scheduleSettings)
            {
                // Only the three ids are copied into the delete entry; the .Value calls throw if a
                // stored setting has no SettingDefinitionId or Id.
                var deleteEntry = new ScheduleSettingsEntry()
                {
                    SettingDefinitionId = scheduleSetting.SettingDefinitionId.Value,
                    ScheduleId = scheduleSetting.ScheduleId,
                    Id = scheduleSetting.Id.Value
                };

                this.ScheduleSettingsManagementService.Delete(deleteEntry);
            }

            return RedirectToAction("History", "ScheduleHistory", new { id = scheduleId });
        }

        [HttpPost]
        public async Task<IActionResult> DiscoverExtendElements(ScheduleImportActionViewModel scheduleImportActionModel, string idExtended, bool isGrid = false)
        {
            // Parameters come either from a saved connection or from the settings posted in the
            // form. parameterValues, keyed by setting definition id, feeds the alias lookup, while
            // settingValues, keyed by SettingKey, is sent to the API.
            long jobTechnologyId;
            Dictionary<long, string> parameterValues;
            List<ConnectivityParameters> settingValues;
            long? agentId;

            if (scheduleImportActionModel.ScheduleConnectionSelected.HasValue)
            {
                var scheduleConnector = this.ScheduleConnectorService.GetById(scheduleImportActionModel.ScheduleConnectionSelected.Value);
                jobTechnologyId = scheduleConnector.ScheduleTechnologyId.Value;
                var settingsValues = this.GetsettingsValueBySettingDefinitionIdKeyAndAgentId(scheduleImportActionModel.ScheduleConnectionSelected.Value);

                settingValues = settingsValues.Select(s => new ConnectivityParameters(s.SettingDefinition.SettingKey, s.settingValue?.ToString()))?.ToList();
                // ToDictionary throws ArgumentException if two stored settings share a definition
                // id.
                parameterValues = settingsValues.ToDictionary(d => d!.SettingDefinition.Id!.Value, d => d.settingValue?.ToString());
                agentId = scheduleConnector.AgentId;
            }
            else
            {
                jobTechnologyId = scheduleImportActionModel.ScheduleTechnologySelected.Value;

                // Posted values are trimmed here but not in settingValues below, so the alias
                // lookup and the API call can see different text for the same setting.
                // SettingDefinitionService.GetById runs once per setting in each of the two
                // passes.
                parameterValues = scheduleImportActionModel.Parameter.Settings.ToDictionary(
                    s => s.SettingDefinitionId,
                    s => s.GetValue(this.SettingDefinitionService.GetById(s.SettingDefinitionId).DataType)?.ToString().Trim()
                );

                settingValues = scheduleImportActionModel.Parameter.Settings.Select(s =>
                {
                    var setting = this.SettingDefinitionService.GetById(s.SettingDefinitionId);
                    var value = s.GetValue(setting.DataType);
                    return new ConnectivityParameters(setting.SettingKey, value?.ToString());
                })?.ToList();
                // In this branch agentId can be null, and agentId.Value in the API call below then
                // throws.
                agentId = scheduleImportActionModel.ScheduleAgentSelected;
            }

            var schedulteTechnologySelected = this.ScheduleTechnologyService.GetById(jobTechnologyId);

            DiscoverElementsActionViewModel repositoryExtend;

            // A FlowTable node is built straight from idExtended rather than searched for in the
            // posted tree, so any identifier can be expanded. Other technologies require the node
            // to exist among the descendants of DiscoverElements.
            if (schedulteTechnologySelected.InternalName == "FlowTable")
            {
                repositoryExtend = new DiscoverElementsActionViewModel()
                {
                    InternalName = idExtended,
                    Id = idExtended,
                    ReadOnly = false,
                    Checkable = true,
                    HasChildren = true
                };
            }
            else
            {
                // GetAllChildren yields descendants only, never the top-level items, so an
                // idExtended that names a root element ends in success false.
                repositoryExtend = this.GetAllChildren(scheduleImportActionModel.DiscoverElements).FirstOrDefault(e => e.Id == idExtended);

                if (repositoryExtend == null)
                {
                    return Json(new { success = false });
                }
            }

            // The returned identifiers are passed to GenerateModelAfterExtendDiscover, where any
            // discovered child whose Uid is among them is marked ReadOnly.
            var alias = this.ScheduleSettingService.GetAlreadyExistingAliasWithTheSameScheduleSettings(parameterValues, agentId, scheduleImportActionModel.ScheduleConnectionSelected, schedulteTechnologySelected.Id.Value, this.NavigationContextManager.ActiveDomain.Id.GetValueOrDefault()).ToList();

            var discoverResult = await this.ConnectivityApiClient.DiscoverExtendElements(agentId.Value, settingValues, schedulteTechnologySelected.InternalName!, repositoryExtend.Id!);

            if (discoverResult.IsSuccess)
            {
                // In tree mode the children are added to repositoryExtend in place, and that same
                // object is returned in the JSON below. Grid mode returns the columns partial
                // directly.
                if (!isGrid)
                {
                    this.GenerateModelAfterExtendDiscover(discoverResult.ResponseObject, alias, repositoryExtend, schedulteTechnologySelected.Id.Value, schedulteTechnologySelected.InternalName);
                }
                else
                {
                    var model = this.GenerateModelTableAfterExtendDiscover(discoverResult.ResponseObject);
                    return PartialView("~/Areas/Import/Views/Schedule/_ImportFlowColumns.cshtml", model);
                }
            }
            else
            {
                return Json(new { success = false });
            }

            return Json(new
            {
                success = true,
                discoverElements = repositoryExtend
            });
        }

        #endregion Public methods

        #region Extend elements

        /// <summary>
        /// Expands idExtended on a saved connection without checking its technology, and answers
        /// with the columns partial or the error partial. There is no catch, so lookup or unwrap
        /// failures propagate out of the action.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> DiscoverExtendFlowTableElements(long scheduleConnectionSelected, string idExtended)
        {
            var scheduleConnector = this.ScheduleConnectorService.GetById(scheduleConnectionSelected);

            var scheduleTechnologySelectedId = scheduleConnector.ScheduleTechnologyId.Value;

            var settingsValues = this.GetsettingsValueBySettingDefinitionIdKeyAndAgentId(scheduleConnectionSelected);

            var settingValues = settingsValues.Select(s => new ConnectivityParameters(s.SettingDefinition.SettingKey, s.settingValue?.ToString()))?.ToList();

            var scheduleAgentSelectedId = scheduleConnector.AgentId!.Value;

            var scheduleTechnology = this.ScheduleTechnologyService.GetById(scheduleTechnologySelectedId);

            var viewResponse = await this.ConnectivityApiClient.DiscoverExtendElements(scheduleAgentSelectedId, settingValues, scheduleTechnology.InternalName!, idExtended);

            if (viewResponse.IsSuccess)
            {
                var model = this.GenerateModelTableAfterExtendDiscover(viewResponse.ResponseObject);

                // ColumnsName is set only by a header row, so a response that holds only data rows
                // is reported as having no data element.
                if (model.ColumnsName == null || model.ColumnsName.Count() == 0)
                {
                    var errorModel = new DiscoverElementsErrorModel()
                    {
                        ErrorTitle = this.UITranslationProvider.GetLabel("Connectivity.Errors", "noDataElement")
                    };

                    return PartialView("~/Areas/Import/Views/Schedule/_DiscoverElementsError.cshtml", errorModel);
                }

                return PartialView("~/Areas/Import/Views/Schedule/_ImportFlowColumns.cshtml", model);
            }

            // A failed API call shows the same noDataElement message as an empty result.
            var errorModel2 = new DiscoverElementsErrorModel()
            {
                ErrorTitle = this.UITranslationProvider.GetLabel("Connectivity.Errors", "noDataElement")
            };

            return PartialView("~/Areas/Import/Views/Schedule/_DiscoverElementsError.cshtml", errorModel2);
        }

        /// <summary>
        /// Flattens the tree lazily, one level's children before their descendants. For roots [A],
        /// where A has children B and C and B has child D, it yields B, C, D. A null ChildElement
        /// anywhere throws once the sequence is enumerated.
        /// </summary>
        public IEnumerable<DiscoverElementsActionViewModel> GetAllChildren(List<DiscoverElementsActionViewModel> items)
        {
            return items.SelectMany(item =>
            {
                return item.ChildElement.Concat(GetAllChildren(item.ChildElement));
            });
        }

        /// <summary>
        /// Generates the model after extend discover.
        /// </summary>
        /// <param name="discoverResponse">The connectivity response.</param>
        /// <param name="identifiers">The identifiers.</param>
        /// <param name="repositoryExtend">The repository extend.</param>
        private void GenerateModelAfterExtendDiscover(DiscoverElementsResponse discoverResponse, List<string> identifiers, DiscoverElementsActionViewModel repositoryExtend, long scheduleTechnologyId, string scheduleTechnologyName)
        {
            // Get databases existing in meta in order to define if a discovered database is new or not
            var listOfDatabasesIntermediaires = this.CreateListOfExistingDatabaseInCalreVik();

            // Fill Repository Children
            foreach (var element in discoverResponse.Elements)
            {
                if (element is RepositoryElement repositoryElement)
                {
                    foreach (var item in repositoryElement.Repositories)
                    {
                        // Nested repositories are handed to GenerateDiscoverForDataVisualization
                        // together with the existing-database list, which it uses to tell new
                        // databases from known ones.
                        this.GenerateDiscoverForDataVisualization(item, identifiers, repositoryExtend, scheduleTechnologyId, scheduleTechnologyName, listOfDatabasesIntermediaires);
                    }

                    foreach (var cl in repositoryElement.GetChildElements())
                    {
                        // Children already covered by an existing alias become ReadOnly so they
                        // cannot be selected again.
                        var isChecked = identifiers.Contains(cl.Uid);

                        // A semantic layer that is neither Unv nor Unx keeps an empty type.
                        var typeElement = string.Empty;

                        if (cl is SemanticLayerElement semanticLayer)
                        {
                            if (semanticLayer.IsUnv())
                            {
                                typeElement = "Unv";
                            }
                            else if (semanticLayer.IsUnx())
                            {
                                typeElement = "Unx";
                            }
                        }
                        else
                        {
                            typeElement = GetElementType(scheduleTechnologyName, cl.TypeName);
                        }

                        var discoverExtendModel = new DiscoverElementsActionViewModel()
                        {
                            InternalName = cl.Name,
                            Id = cl.Uid,
                            ReadOnly = isChecked,
                            TypeElement = typeElement,
                            HasChildren = false
                        };

                        // The expanded node becomes checkable as soon as it receives at least one
                        // repository child.
                        repositoryExtend.Checkable = true;

                        repositoryExtend.ChildElement.Add(discoverExtendModel);
                    }
                }

                // Documents, semantic layers and dashboards returned at top level are shown but
                // cannot be checked or changed.
                if ((element is DocumentElement) || (element is SemanticLayerBaseElement) || (element is DashboardElement))
                {
                    var model = new DiscoverElementsActionViewModel()
                    {
                        InternalName = element.Name,
                        Id = element.Uid,
                        ReadOnly = true,
                        Checkable = false,
                        TypeElement = GetElementType(scheduleTechnologyName, element.TypeName)
                    };

                    repositoryExtend.ChildElement.Add(model);
                }

                // Tables are added read-only. Checkable is left at the view model's default.
                if (element is TableElementBase tableElement)
                {
                    // Value is the second dot-separated segment and ParentName the first. For
                    // example, "sales.orders" gives ParentName "sales" and Value "orders", and
                    // "a.b.c" gives Value "b". A name without a dot gives Value the whole name and
                    // an empty ParentName.
                    var nameSplit = tableElement.Name.Split('.');

                    var model = new DiscoverElementsActionViewModel
                    {
                        InternalName = tableElement.Name,
                        Value = nameSplit.Length > 1 ? nameSplit[1] : nameSplit[0],
                        ParentName = nameSplit.Length > 1 ? nameSplit[0] : string.Empty,
                        Id = tableElement.Uid,
                        ReadOnly = true
                    };

                    repositoryExtend.ChildElement.Add(model);
                }
            }

            //  Limit view to 1024 elements to avoid crash in case of too many elements
            if (repositoryExtend.ChildElement.Count > 1024)
            {
                // The cap counts every child of the node, including any it already had before this
                // call. With 1500 children, the first 1024 in insertion order are kept and the
                // rest are dropped with only a log warning.
                repositoryExtend.ChildElement = repositoryExtend.ChildElement.Take(1024).ToList();

                Logger.Warn("Error while discover elements, too many elements");
            }
        }

        /// <summary>
        /// Only RowElementValue elements are read, and other element types are skipped. Each header
        /// row overwrites ColumnsName, so the last header wins, while data rows are appended to
        /// ColumnsValues in response order.
        /// </summary>
        private ImportFlowColumnsViewModel GenerateModelTableAfterExtendDiscover(DiscoverElementsResponse discoverResponse)
        {
            var importFlowColumnsModel = new ImportFlowColumnsViewModel();

            foreach (var element in discoverResponse.Elements)
            {
                if (element is RowElementValue rowValue)
                {
                    if (rowValue.IsHeader)
                    {
                        importFlowColumnsModel.ColumnsName = rowValue.Value;
                    }
                    else
                    {
                        importFlowColumnsModel.ColumnsValues.Add(rowValue.Value);
                    }
                }
            }

            return importFlowColumnsModel;
        }

        #endregion Extend elements
    }

}
