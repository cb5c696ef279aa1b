/*
 * Serves the Import area's screens and AJAX endpoints for connectivity connections (schedule
 * connectors). It covers listing them for the current user, a three-step create/edit stepper,
 * duplicate and name checks, live tests through the connectivity API, deletion, and creating a
 * connection from a schedule's history pop-in. Every save runs ConnectorGenerator before
 * SettingGenerator, so a new connector's id is known before its settings are written. Settings
 * pass a condition-chain filter before they are saved, tested or compared. Protected values equal
 * to the literal MockPassword are either swapped for the stored value or not saved at all.
 */
namespace CalreVik.Front.UI.Areas.Import.Controllers;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleConnector;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Scheduler;
using global::CalreVik.Connectivity.Api.Dto;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net.GenericHttpClient;
using CalreVik.Front.BLL.PortalMenu;
using CalreVik.Front.UI.Areas.Import.Models.Connection;

/// <summary>
/// MVC controller bound to the Import area. Service properties such as ScheduleConnectorService,
/// ScheduleTechnologyService, NavigationContextManager and UITranslationProvider are not declared
/// here and come from CalreVikControllerBase; only the connector management service is resolved
/// locally.
/// </summary>
[Area("Import")]
public class ConnectivityConnectionController : CalreVikControllerBase
{
    /// <summary>
    /// A single static NLog logger is shared by all instances. The catch blocks below write to it
    /// before returning their fallback response.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Backing field for the lazily resolved management service. It stays null until the property
    /// below is first read on this controller instance.
    /// </summary>
    private IScheduleConnectorsManagementService _scheduleConnectorsManagementService = null;

    /// <summary>
    /// Resolves the service through GetService on first access and caches it in the field, so later
    /// reads on the same instance reuse it. In this controller it is read only by
    /// DeleteSelectedConnection.
    /// </summary>
    protected IScheduleConnectorsManagementService ScheduleConnectorsManagementService => _scheduleConnectorsManagementService ??= GetService<IScheduleConnectorsManagementService>();

    /// <summary>
    /// Action that returns the view with list of connectivity connection.
    /// </summary>
    [RequireAuthentication]
    [HttpGet]
    public IActionResult GetListOfConnections()
    {
        // The list model receives only the context accessor; no connector data is read in this
        // action.
        ConnectivityConnectionListViewModel viewModel = new ConnectivityConnectionListViewModel(ContextAccessor);

        return View("~/Areas/Import/Views/Connection/ConnectivityConnectionList.cshtml", viewModel);
    }

    /// <summary>
    /// Action that open the view Connectivity Connection
    /// </summary>
    [RequireAuthentication]
    [HttpGet]
    public IActionResult CreateConnectivityConnection()
    {
        // Creation starts from a model with no ConnectionId, technology or settings, with action
        // tracking switched on under the Import context.
        ConnectivityConnectionActionViewModel viewModel = new ConnectivityConnectionActionViewModel(ContextAccessor)
        {
            ActiveActionTracking = true,
            ActionTrackingContext = "Import"
        };

        return View("~/Areas/Import/Views/Connection/ConnectivityConnectionAction.cshtml", viewModel);
    }

    /// <summary>
    /// Action that open the view Connectivity Connection for update.
    /// </summary>
    [RequireAuthentication]
    [HttpGet]
    public IActionResult ConnectivityConnectionAction(long id)
    {
        // Loads the connector to edit; when no connector has this id, the action redirects to the
        // list instead of showing a form.
        ScheduleConnector? scheduleConnector = ScheduleConnectorService.GetById(id);
        if (scheduleConnector != null)
        {
            ConnectivityConnectionActionViewModel viewModel = new ConnectivityConnectionActionViewModel(ContextAccessor)
            {
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            viewModel.ConnectionId = scheduleConnector.Id;
            viewModel.Name = scheduleConnector.Name;
            viewModel.Description = scheduleConnector.Description;
            viewModel.IsShared = scheduleConnector.IsShared;
            // Domain ids are kept as strings in the view model. ConnectorGenerator parses them
            // back with long.Parse when the form is posted.
            viewModel.SelectedDomainIds = scheduleConnector.DomainIds.Select(d => d.ToString()).ToList();
            viewModel.ConnectionAgentSelected = scheduleConnector.AgentId;
            // The connector's technology drives LoadTechnologyProperties, the same call
            // GetAllParametersForTechnology makes when a technology is picked during creation.
            ScheduleTechnology technology = ScheduleTechnologyService.GetById(scheduleConnector.ScheduleTechnologyId.GetValueOrThrow());
            viewModel.LoadTechnologyProperties(technology);

            return View("~/Areas/Import/Views/Connection/ConnectivityConnectionAction.cshtml", viewModel);
        }

        // Uses the same redirect target and Name route value as the end of a successful save.
        return RedirectToAction("GetListOfConnections", "ConnectivityConnection", new { Name = "Import" });
    }

    /// <summary>
    /// Action that open the content view from step 1 when we create a connectivity connection.
    /// </summary>
    [HttpGet]
    public IActionResult GetConnectionInformations(ConnectivityConnectionActionViewModel model)
    {
        // Step 1 only re-renders the posted model; nothing is read from storage.
        return PartialView("~/Areas/Import/Views/Connection/_ConnectionInformation.cshtml", model);
    }

    /// <summary>
    /// Action that open the content view from step 3 when we create a connectivity connection.
    /// </summary>
    [HttpGet]
    public IActionResult GetConnectionSecurity(ConnectivityConnectionActionViewModel model)
    {
        // The security step needs model.TechnologyId, because LoadDomainFilter uses the technology
        // to decide which domains can be offered.
        LoadDomainFilter(model);
        return PartialView("~/Areas/Import/Views/Connection/_ConnectionSecurity.cshtml", model);
    }

    /// <summary>
    /// Action that open the content view from step 2 when we create a connectivity connection.
    /// </summary>
    [HttpGet]
    public IActionResult GetConnectionSettings(ConnectivityConnectionActionViewModel model)
    {
        // Collects the setting definitions of every category returned for the technology's
        // internal name, limited to the ConnectivitySettings usage. It then pairs each definition
        // with the connection's stored value, if any.
        List<ISettingDefinition> setting = new List<ISettingDefinition>();
        List<ScheduleSetting> allSettingFromConnection = new List<ScheduleSetting>();

        // TechnologyId has to be posted: Nullable.Value throws InvalidOperationException when it
        // is null.
        ScheduleTechnology technology = ScheduleTechnologyService.GetById(model.TechnologyId.Value);
        IEnumerable<SettingCategory>
            listSettingCategoryForTechnologySelected = SettingCategoryService.GetByStartNameWithoutFilter(technology.InternalName);

        SettingUsage usage = SettingUsageService.GetByName("ConnectivitySettings");
        foreach (SettingCategory category in listSettingCategoryForTechnologySelected)
        {
            List<ISettingDefinition> returnSetting =
            SettingDefinitionService.GetSettingForAddSchedule(category, usage)
                                    .ToList();
            setting.AddRange(returnSetting);
        }

        // Only an existing connection has stored values. For a new one the list stays empty, and
        // every item is loaded with a null stored setting and its definition.
        if (!model.IsNew)
        {
            IEnumerable<ScheduleSetting> settingForConnection = ScheduleSettingService.GetByConnector(model.ConnectionId.Value);
            allSettingFromConnection.AddRange(settingForConnection);
        }

        // One SettingItemModel is built per definition and matched to a stored row by
        // SettingDefinitionId. If several stored rows share a definition, FirstOrDefault takes the
        // first.
        foreach (ISettingDefinition? oneSetting in setting)
        {
            SettingItemModel item = new SettingItemModel();
            ScheduleSetting? settingValue = allSettingFromConnection.FirstOrDefault(s => s.SettingDefinitionId == oneSetting.Id);
            item.Load(settingValue, oneSetting);

            model.ScheduleParameters.Settings.Add(item);
        }

        // Fills the agent drop-down and overwrites ConnectionAgentSelected with the technology's
        // default agent, whatever value was posted.
        LoadConnectionAgents(model);

        return PartialView("~/Areas/Import/Views/Connection/_ConnectionSettings.cshtml", model);
    }

    /// <summary>
    /// Action that returns the connection index view.
    /// </summary>
    public IActionResult Index()
    {
        // Renders the action's default view under the Import_Connection menu key.
        ConnectivityConnectionActionViewModel viewModel = new ConnectivityConnectionActionViewModel(ContextAccessor);
        viewModel.MenuKey = "Import_Connection";

        return View(viewModel);
    }

    /// <summary>
    /// Action that create or save a new connectivity connection.
    /// </summary>
    [HttpPost]
    public IActionResult ConnectivityConnectionAction(ConnectivityConnectionActionViewModel model)
    {
        // Order matters. ConnectorGenerator saves the connector first and, for a new one, copies
        // its id into model.ConnectionId. SettingGenerator then puts that id on every
        // ScheduleSettingsEntry.
        ConnectorGenerator(model);
        List<ScheduleSettingsEntry> setting = SettingGenerator(model);
        foreach (ScheduleSettingsEntry scheduleSettingsEntry in setting)
        {
            // Entries whose value is null, empty or whitespace are not saved, so clearing a field
            // leaves any stored value untouched on this path.
            if (!string.IsNullOrWhiteSpace(scheduleSettingsEntry.SettingValue))
            {
                ScheduleSettingsManagementService.Save(scheduleSettingsEntry);
            }
        }

        return RedirectToAction("GetListOfConnections", "ConnectivityConnection", new { Name = "Import" });
    }

    /// <summary>
    /// Action call to each creation of connectivity connection and return to history schedule after.
    /// </summary>
    [HttpPost]
    public IActionResult CreateConnectivityConnectionPopIn(ConnectivityConnectionActionViewModel model)
    {
        // Pop-in flow from a schedule's history: the connector is saved first, then its settings,
        // then the schedule is linked to it.
        ConnectorGenerator(model);

        // Setting values here come from the schedule being linked, not from a connector.
        // Definitions flagged IsScheduleIdentifier are excluded, so only connection-level values
        // are carried over to the new connection.
        List<ScheduleSetting> allSettingFromConnection = new List<ScheduleSetting>();
        ScheduleTechnology technology = ScheduleTechnologyService.GetById(model.TechnologyId.Value);
        // Unlike GetConnectionSettings, only the one category returned by GetByName for the
        // technology's internal name is read.
        SettingCategory category = SettingCategoryService.GetByName(technology.InternalName);

        SettingUsage usage = SettingUsageService.GetByName("ConnectivitySettings");

        List<ISettingDefinition> setting = SettingDefinitionService.GetSettingForAddSchedule(category, usage).Where(s => !s.IsScheduleIdentifier).ToList();

        // ScheduleIdTolink must be posted; .Value throws InvalidOperationException otherwise.
        IEnumerable<ScheduleSetting> settingForConnection = ScheduleSettingService.GetByScheduleWithoutOnlyForTechnicalAdmin(model.ScheduleIdTolink.Value);
        allSettingFromConnection.AddRange(settingForConnection);

        foreach (ISettingDefinition? oneSetting in setting)
        {
            SettingItemModel item = new SettingItemModel();
            ScheduleSetting? settingValue = allSettingFromConnection.FirstOrDefault(s => s.SettingDefinitionId == oneSetting.Id);
            item.Load(settingValue, oneSetting);

            model.ScheduleParameters.Settings.Add(item);
        }

        // Unlike the stepper save, every generated entry is saved here, including those with an
        // empty value.
        List<ScheduleSettingsEntry> settings = SettingGenerator(model);
        foreach (ScheduleSettingsEntry scheduleSettingsEntry in settings)
        {
            ScheduleSettingsManagementService.Save(scheduleSettingsEntry);
        }

        // We link the schedule with connection associated
        if (model.ScheduleIdTolink.HasValue)
        {
            if (model.ConnectionId.HasValue)
            {
                SchedulesManagementService.LinkConnectionToSchedule(model.ScheduleIdTolink.Value, model.ConnectionId.Value);
            }
        }

        // Returns to the history page of the linked schedule, passing its id as the route value.
        return RedirectToAction("History", "ScheduleHistory", new { id = model.ScheduleIdTolink });
    }

    /// <summary>
    /// Method that generate the list of connectivity technologies in order to display it in the connectivity table
    /// </summary>
    public ActionResult GetConnectionTechnologies([DataSourceRequest] DataSourceRequest request)
    {
        // Builds the technology tiles the user may pick from. A technology qualifies when it is
        // licensed for connectivity, has job Connectivity, is not in category Csv, and its
        // InternalName matches an application feature allowed for the selected roles.
        List<ConnectionTechnologyViewModel> vmLst = new List<ConnectionTechnologyViewModel>();
        IEnumerable<ScheduleTechnology> scheduleTechnologies = ScheduleTechnologyService
                                                                    .GetAll()
                                                                    .Where(s =>
                                                                         LicenceManagementService.IsConnectivityAvailable(s.InternalName));
        // Tiles are sorted by category, then by internal name. The role filter that follows keeps
        // this order.
        IOrderedEnumerable<ScheduleTechnology> scheduleTechnologiesWithoutCsv = scheduleTechnologies.Where(s => s.JobInternalName == "Connectivity"
                                                                                                                && s.CategoryInternalName != "Csv")
                                                                          .OrderBy(t => t.CategoryInternalName)
                                                                          .ThenBy(t => t.InternalName);

        IEnumerable<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds;
        // This projection is deferred, so it is enumerated again each time Contains checks a
        // technology below.
        IEnumerable<string> applicationFeaturesAllowedForUser = UserSecurityService.GetAllowedApplicationFeatures(selectedRoleIds)
                                                                                   .Select(ap => ap.InternalName);

        IEnumerable<ScheduleTechnology> filteredTechnologies = scheduleTechnologiesWithoutCsv
                                                                    .Where(st => applicationFeaturesAllowedForUser.Contains(st.InternalName));

        foreach (ScheduleTechnology scheduleTechnology in filteredTechnologies)
        {
            // The label doubles as the image file name. A technology labelled X gets the directory
            // separator, then ConnectivityTechnologyPath combined with X, then ".png".
            string technologyName = scheduleTechnology.GetLabel();
            string imagePath = $"{Path.DirectorySeparatorChar}{Path.Combine(Contracts.Constants.UI.UIPathsConsts.ConnectivityTechnologyPath,
                                                                      technologyName)}.png";
            vmLst.Add(new ConnectionTechnologyViewModel
            {
                TechnologyName = technologyName,
                TechnologyId = scheduleTechnology.Id.Value,
                ImagePath = imagePath
            });
        }

        // ToDataSourceResult applies the Kendo grid's paging, sorting and filtering to the
        // in-memory list.
        return Json(vmLst.ToDataSourceResult(request));
    }

    /// <summary>Action that return the partial view that display all parameters for a connectivity technologie.</summary>
    [HttpGet]
    public IActionResult GetAllParametersForTechnology(long technologyId)
    {
        ConnectivityConnectionActionViewModel viewmodel = new ConnectivityConnectionActionViewModel(ContextAccessor);
        ScheduleTechnology technology = ScheduleTechnologyService.GetById(technologyId);
        viewmodel.LoadTechnologyProperties(technology);

        return PartialView("~/Areas/Import/Views/Connection/_ConnectionParametersStepper.cshtml", viewmodel);
    }

    /// <summary>
    /// Method that generate the list of connectivity connection for current user.
    /// </summary>
    public IActionResult GetAllConnectionForUser([DataSourceRequest] DataSourceRequest request)
    {
        try
        {
            // UserId.Value throws when the navigation context has no user; the catch below then
            // makes the action return null.
            IEnumerable<ScheduleConnector> connections = ScheduleConnectorService.GetAllForSpecificUser(NavigationContextManager.UserId.Value);
            IEnumerable<Domain> domains = DomainService.GetAll();
            long userId = NavigationContextManager.UserId.Value;

            List<ConnectivityConnectionGridViewModel> listConnectionVm = new List<ConnectivityConnectionGridViewModel>();
            // Domain labels are cached by id across all connections in this request, so a domain
            // shared by several connections is searched for only once.
            Dictionary<long, string> alreadyGotDomainNames = new Dictionary<long, string>();
            // We filter in order to get only the domain loged user has access to
            List<long> domainsIdForUser = GetAllowDomainsForCurrentUser();

            foreach (ScheduleConnector? connection in connections)
            {
                // We must test there most more than 1 domainId (because of shared connection) or keep the list shared
                // Furthermore, if 2 connections have the same domain id, we do not want to have a query 2 times (too heavy)
                if (connection.DomainIds.Any(dom => domainsIdForUser.Contains(dom)))
                {
                    // Only domains the user may see are listed. For example, a connector on
                    // domains 1 and 2, viewed by a user allowed only domain 2, shows just domain
                    // 2's label.
                    List<string> domainNames = new List<string>();
                    foreach (long domainId in connection.DomainIds)
                    {
                        if (domainsIdForUser.Contains(domainId))
                        {
                            if (alreadyGotDomainNames.ContainsKey(domainId))
                            {
                                domainNames.Add(alreadyGotDomainNames[domainId]);
                            }
                            else
                            {
                                // An id not found in the domains list gives null. It is skipped
                                // and not cached, so it is searched again for the next connection.
                                string? domainLabel = domains.FirstOrDefault(domains => domains.Id == domainId)?.GetLabel();
                                if (domainLabel != null)
                                {
                                    domainNames.Add(domainLabel);
                                    alreadyGotDomainNames.Add(domainId, domainLabel);
                                }
                            }
                        }
                    }

                    // The schedule count covers all schedules on the connection, regardless of
                    // which domains they belong to.
                    IEnumerable<Schedule> allSchedule = ScheduleService.GetAllByConnection(connection.Id.GetValueOrThrow());

                    listConnectionVm.Add(new ConnectivityConnectionGridViewModel()
                    {
                        Agent = ScheduleAgentService.GetById(connection.AgentId.Value).InternalName,
                        Description = connection.Description,
                        Name = connection.Name,
                        Id = connection.Id.GetValueOrThrow(),
                        Technology = ScheduleTechnologyService.GetById(connection.ScheduleTechnologyId.Value).InternalName,
                        Domains = string.Join(";", domainNames),
                        CountSchedule = allSchedule.Count()
                    });
                }
            }

            // The same Kendo paging, sorting and filtering is applied to the connection rows.
            return Json(listConnectionVm.ToDataSourceResult(request));
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            // Any exception, including a null AgentId or technology id on a connector, is logged
            // and the action returns null instead of JSON.
            return null;
        }
    }

    /// <summary>
    /// Validation method that check if the connection for delete is not used by a schedule.
    /// </summary>
    public IActionResult CheckConnectionUsage(List<long> listConnectionIds)
    {
        // For each selected connection, gathers the schedules still using it; only connections
        // with at least one schedule are added to the result.
        List<ConnectivityConnectionUsageForScheduleModel> results = new List<ConnectivityConnectionUsageForScheduleModel>();
        IEnumerable<long> selectedRoleIds = NavigationContextManager.SelectedRoleIds;

        foreach (long connectionId in listConnectionIds)
        {
            ConnectivityConnectionUsageForScheduleModel model = new ConnectivityConnectionUsageForScheduleModel();
            ScheduleConnector? connector = ScheduleConnectorService.GetById(connectionId);

            if (connector != null)
            {
                model.ConnectionLabel = connector.Name;
                model.ConnectionId = connector.Id.Value;

                ScheduleTechnology technology = ScheduleTechnologyService.GetById(connector.ScheduleTechnologyId.Value);
                // The right to open schedules is decided once per connection, from whether the
                // selected roles hold the technology's application feature. Each schedule row
                // receives that flag when its link is built.
                bool rightToAccessToSchedule = UserSecurityService.RolesHaveApplicationFeature(selectedRoleIds, technology.InternalName);

                IEnumerable<Schedule> allSchedule = ScheduleService.GetAllByConnection(connectionId);
                foreach (Schedule? schedule in allSchedule)
                {
                    ScheduleWithLinkViewModel viewModel = new ScheduleWithLinkViewModel();
                    viewModel.Load(schedule, rightToAccessToSchedule, UrlHelper);
                    model.Schedules.Add(viewModel);
                }

                if (model.Schedules.Any())
                {
                    results.Add(model);
                }
            }
        }

        // If any connection is in use, the pop-in listing those schedules is rendered; otherwise
        // an empty JSON object is returned.
        if (results.Any())
        {
            return PartialView("~/Areas/Import/Views/Connection/_ConnectionsUsedByScheduleContentPopIn.cshtml", results);
        }

        return new JsonResult(new { });
    }

    /// <summary>
    /// Action that a send notification or pop that a deleting success or error. Parameters list of connection to delete.
    /// </summary>
    [HttpPost]
    public IActionResult DeleteSelectedConnection(List<long> listConnectionIds)
    {
        // notification is reused for each message as it is built; the notifications list is what
        // the action returns.
        UserNotification notification;
        List<UserNotification> notifications = new List<UserNotification>();
        List<string> successDelete = new List<string>();
        List<string> deleteErrorBecauseUsed = new List<string>();
        bool otherError = false;

        // An empty selection produces one info notification, with the same label used as both
        // entity name and message.
        if (!listConnectionIds.Any())
        {
            string messageLabel = UITranslationProvider.GetLabel("UIImportConnection", "noSelectedConnectionToDelete");
            notification = new()
            {
                NameEntity = messageLabel,
                Message = messageLabel,
                Type = "info"
            };

            notifications.Add(notification);
            return Ok(notifications);
        }

        foreach (long conId in listConnectionIds)
        {
            // Each id is deleted on its own, so one failure does not stop the rest. Outcomes are
            // grouped into at most three notifications: deleting A and B while B is in use gives a
            // success naming A and an error naming B.
            ScheduleConnectorManagementResult result = ScheduleConnectorsManagementService.Delete(conId);
            if (result.Result == ScheduleConnectorManagementResultEnum.DeleteSuccess)
            {
                successDelete.Add(result.ConnectionLabel);
            }
            else if (result.Result == ScheduleConnectorManagementResultEnum.DeleteFailedConnectorUsed)
            {
                deleteErrorBecauseUsed.Add(result.ConnectionLabel);
            }
            else
            {
                // Any other result sets a single flag, so it is reported once and without
                // connection names.
                otherError = true;
            }
        }

        if (successDelete.Any())
        {
            UserNotification userNotification = new UserNotification();
            userNotification.Message =
                UITranslationProvider.GetLabelFormat("UIImportConnection", "deleteConnectionSuccessMessage", string.Join(',', successDelete));
            userNotification.Type = "success";
            notification = userNotification;
            notifications.Add(notification);
        }

        if (deleteErrorBecauseUsed.Any())
        {
            UserNotification userNotification = new UserNotification();
            userNotification.Message = UITranslationProvider.GetLabelFormat("UIImportConnection", "deleteConnectionUsedErrorMessage",
                                                                            string.Join(',', deleteErrorBecauseUsed));
            userNotification.Type = "error";
            notification = userNotification;
            notifications.Add(notification);
        }

        if (otherError)
        {
            notification = new UserNotification()
            {
                Message = UITranslationProvider.GetLabel("UIImportConnection", "deleteConnectionErrorMessage"),
                Type = "error"
            };
            notifications.Add(notification);
        }

        return Ok(notifications);
    }

    /// <summary>
    /// Action that return the validation of general parameters for connectivity connection.
    /// </summary>
    [HttpPost]
    public IActionResult ValidationParameterConnectionFromStepper(ConnectivityConnectionActionViewModel model)
    {
        try
        {
            // Looks for other connectors with the same setting values, agent, technology and user.
            // Values are keyed by definition id after condition filtering, trimming and blank
            // removal.
            ScheduleTechnology technology = ScheduleTechnologyService.GetById(model.TechnologyId.Value);
            Dictionary<long, string> settings = GetSettingsValueBySettingDefinition(model)
                                           .ToDictionary(s => s.Key.SettingDefinitionId, s => s.Value);

            long? userId = NavigationContextManager.UserId;

            List<long> alreadyExistingConnectorId = ScheduleSettingService.GetAlreadyExistingConnectorIdWithSameScheduleSettings(settings,
                                                                                                                                 model.ConnectionAgentSelected,
                                                                                                                                 technology.Id.Value,
                                                                                                                                 userId.Value)
                                                                     .ToList();
            // Any match leads to the duplicate handling below; an empty list means the settings
            // are unique.
            if (alreadyExistingConnectorId != null && alreadyExistingConnectorId.Count() > 0)
            {
                DuplicateConnectionModel popinViewModel = new DuplicateConnectionModel();
                foreach (long connectorId in alreadyExistingConnectorId)
                {
                    // If it's an edit, we exclude the connection edited from the list of connections in popin
                    if (model.ConnectionId.HasValue && model.ConnectionId == connectorId)
                    {
                        continue;
                    }

                    // Every remaining match is added to the pop-in model together with
                    // UserService.
                    ScheduleConnector connector = ScheduleConnectorService.GetById(connectorId);

                    popinViewModel.AddConnection(connector, UserService);
                }

                // When the pop-in model exposes a Connections collection, the duplicate pop-in is
                // rendered. Otherwise an edit counts as valid, while a creation throws and lands
                // in the catch, which answers with IsSuccess false and the generic error label.
                if (popinViewModel.Connections != null)
                {
                    return PartialView("~/Areas/Import/Views/Connection/_DuplicatesConnectionPopinContainer.cshtml", popinViewModel);
                }

                if (model.ConnectionId.HasValue) // it's edit
                {
                    return new JsonResult(new { IsSuccess = true });
                }
                else
                {
                    throw new Exception();
                }
            }

            // No other connector has identical settings, so validation succeeds.
            return new JsonResult(new { IsSuccess = true });
        }
        catch (Exception ex)
        {
            // Only the exception message is logged here, not the stack trace.
            Logger.Error("Error occurred while control paramters connectionId - Message : " + ex.Message);
            string message = UITranslationProvider.GetLabel("UIImportConnection", "testConnectionErrorMessage");
            UserNotification notification = new UserNotification("error", message);

            return new JsonResult(new { Notifications = (IList<UserNotification>)notification.SingleItemAsList(), IsSuccess = false });
        }
    }

    /// <summary>
    /// Action test if connection from stepper is ok.
    /// </summary>
    [HttpPost]
    public IActionResult TestConnectionFromStepper(ConnectivityConnectionActionViewModel model)
    {
        try
        {
            // The test uses the same filtered, trimmed values as validation, keyed by setting
            // name. On an edit, protected values equal to MockPassword have already been replaced
            // by their stored values.
            ScheduleTechnology technology = ScheduleTechnologyService.GetById(model.TechnologyId.Value);
            List<ConnectivityParameters> settings = GetSettingsValueBySettingDefinition(model)
                                                    .Select(s => new ConnectivityParameters(s.Key.SettingName, s.Value)).ToList();
            // ConnectionAgentSelected.Value throws when no agent was picked, and the catch turns
            // that into the generic error. Passing true for fromStepper selects the stepper
            // wording of the messages.
            UserNotification notification = CheckConnectionFromParameters(model.ConnectionAgentSelected.Value, technology, settings, true);

            // IsSuccess is true exactly when the notification returned has type "success".
            return new JsonResult(new { Notifications = (IList<UserNotification>)notification.SingleItemAsList(),
                                        IsSuccess = notification.Type == "success" });
        }
        catch (Exception ex)
        {
            Logger.Error("Error occurred while testing connectionId - Message : " + ex.Message);
            string message = UITranslationProvider.GetLabel("UIImportConnection", "testConnectionErrorMessage");
            UserNotification notification = new UserNotification("error", message);

            return new JsonResult(new { Notifications = (IList<UserNotification>)notification.SingleItemAsList(), IsSuccess = false });
        }
    }

    /// <summary>
    /// Tests saved connections from the list, one notification per id that resolves to a connector,
    /// using the settings stored for it.
    /// </summary>
    public IActionResult TestConnection(List<long> selectedItems)
    {
        List<UserNotification> notifications = new List<UserNotification>();

        try
        {
            if (!selectedItems.Any())
            {
                // The empty-selection message reuses the noSelectedConnectionToDelete label key.
                string messageLabel = UITranslationProvider.GetLabel("UIImportConnection", "noSelectedConnectionToDelete");
                UserNotification notification = new()
                {
                    NameEntity = messageLabel,
                    Message = messageLabel,
                    Type = "info"
                };

                notifications.Add(notification);
            }
            else
            {
                foreach (long selectedItem in selectedItems)
                {
                    UserNotification? notification = CheckConnectionFromId(selectedItem);
                    if (notification != null)
                    {
                        notifications.Add(notification);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An exception stops the loop: notifications gathered so far are kept and one generic
            // error is appended.
            Logger.Error("Error occurred while testing connection - Message : " + ex.Message);
            string message = UITranslationProvider.GetLabel("UIImportConnection", "testConnectionErrorMessage");
            UserNotification notification = new UserNotification("error", message);

            notifications.Add(notification);
        }

        return new JsonResult(new { Notifications = notifications });
    }

    /// <summary>
    /// Method that gets the value of each setting of the connection, keyed by setting.
    /// </summary>
    private Dictionary<SettingItemModel, string> GetSettingsValueBySettingDefinition(ConnectivityConnectionActionViewModel model)
    {
        // Reads each posted setting's value using its definition's DataType. It keeps only
        // settings whose condition chain holds and drops values that are blank after trimming.
        List<long> settingDefinitionIdsFromModel = model.ScheduleParameters.Settings.Select(s => s.SettingDefinitionId).ToList();
        // Definitions are filtered in memory to the posted ids. Every posted SettingDefinitionId
        // must be among them, or the dictionary lookup below throws KeyNotFoundException.
        IEnumerable<ISettingDefinition> settingDefinitionFromModel = SettingDefinitionService.GetAll().Where(sd => settingDefinitionIdsFromModel.Contains(sd.Id.Value));
        // On génère le dictonnairy qui nous permettra d'accéder au type de la valeur du setting
        Dictionary<long?, DataType> dicSettingDefinitionWithDataType = settingDefinitionFromModel
                                                                       .ToDictionary(sd => sd.Id, sd => sd.DataType);
        // Keys are the SettingItemModel instances themselves, so two items for one definition stay
        // separate entries. Values are converted with ToString and trimmed, so " host " becomes
        // "host".
        Dictionary<SettingItemModel, string> returnDicSettingValue = FilterSettingItemModelWithRightCondition(model.ScheduleParameters.Settings)
                                                                          .ToDictionary(s => s, s =>
                                                                                               s.GetValue(dicSettingDefinitionWithDataType[s
                                                                                                 .SettingDefinitionId])
                                                                                                ?.ToString()
                                                                                                ?.Trim());

        // Blank values are removed after trimming, so a field holding only spaces counts as not
        // provided.
        returnDicSettingValue = returnDicSettingValue
                                .Where(kvp => !string.IsNullOrWhiteSpace(kvp.Value))
                                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        // On an edit, protected settings whose posted value is the literal MockPassword are
        // replaced by their stored values. Tests and duplicate checks then use the real stored
        // value rather than the literal.
        if (!model.IsNew)
        {
            // Protected definitions are matched to posted items by comparing the definition's
            // SettingKey with the item's SettingName.
            List<string> passwordSettings = settingDefinitionFromModel.Where(sd => sd.DataType.IsProtectedString()).Select(sd => sd.SettingKey).ToList();
            List<SettingItemModel> settingsWithDefaultPasswordFromModel = returnDicSettingValue
                                                                          .Where(s =>
                                                                                 passwordSettings.Contains(s.Key.SettingName) &&
                                                                                 s.Value ==
                                                                                 "MockPassword").Select(s => s.Key)
                                                                          .ToList();

            if (settingsWithDefaultPasswordFromModel.Any())
            {
                // Stored rows are keyed by SettingKey; ToDictionary throws if two requested rows
                // share a key.
                Dictionary<string, string> settingsPasswordFromDb = ScheduleSettingService.GetByConnector(model.ConnectionId.Value)
                                                                                          .Where(s => settingsWithDefaultPasswordFromModel.Any(e => e.SettingName == s.SettingKey))
                                                                                          .ToDictionary(k => k.SettingKey, v => v.GetStringValue());

                foreach (SettingItemModel? settingModel in settingsWithDefaultPasswordFromModel)
                {
                    // An item with no stored counterpart keeps the literal value.
                    if (returnDicSettingValue.ContainsKey(settingModel) && settingsPasswordFromDb.ContainsKey(settingModel.SettingName))
                    {
                        returnDicSettingValue[settingModel] = settingsPasswordFromDb[settingModel.SettingName];
                    }
                }
            }
        }

        return returnDicSettingValue;
    }

    /// <summary>Filter setting definitions depending on condition shown on UI</summary>
    private List<SettingItemModel> FilterSettingItemModelWithRightCondition(List<SettingItemModel> settingsForConnection)
    {
        // Settings without a condition always pass; conditioned ones pass only when their whole
        // chain of parent conditions holds. Both SettingGenerator and
        // GetSettingsValueBySettingDefinition use this filter, so a setting whose condition fails
        // is neither saved nor sent.
        return settingsForConnection
            .Where(s => !s.ConditionSettingDefinitionId.HasValue || IsConditionChainRespected(s, settingsForConnection))
            .ToList();
    }

    /// <summary>
    /// Walks up the condition chain. A setting passes when its parent's current value, as text,
    /// equals ConditionSettingDefinitionValue and the parent passes the same test. Example: if C
    /// needs B = "true" and B needs A = "X", C passes only when B reads "true" and A reads "X". A
    /// parent absent from the posted list counts as satisfied.
    /// </summary>
    private bool IsConditionChainRespected(
        SettingItemModel setting,
        List<SettingItemModel> allSettings)
    {
        if (!setting.ConditionSettingDefinitionId.HasValue)
            return true;

        var conditionSetting = allSettings.FirstOrDefault(s => s.SettingDefinitionId == setting.ConditionSettingDefinitionId);
        if (conditionSetting == null)
            return true;

        // The parent's definition is fetched on every call so its value is read with the right
        // DataType. The comparison is an exact, case-sensitive string equality.
        var conditionSettingDefinition = SettingDefinitionService.GetById(conditionSetting.SettingDefinitionId);
        string? value = conditionSetting.GetValue(conditionSettingDefinition.DataType)?.ToString();

        if (value != setting.ConditionSettingDefinitionValue)
            return false;

        // Check the parent condition recursively
        return IsConditionChainRespected(conditionSetting, allSettings);
    }

    /// <summary>
    /// Action test if connection name already exists.
    /// </summary>
    public IActionResult CheckConnectionNameAlreadyExists(string connectionName, long? connectionId)
    {
        List<UserNotification> notifications = new List<UserNotification>();
        // The name is trimmed before the lookup, and connectionId is passed along with it (null
        // when no id is posted).
        if (ScheduleConnectorService.ExistsName(connectionName.Trim(), connectionId))
        {
            string message = UITranslationProvider.GetLabel("UIImportConnection", "connectionNameAlreadyExistsMessage");
            UserNotification notification = new UserNotification("error", message);
            notifications.Add(notification);
        }

        return new JsonResult(new { Notifications = notifications, IsSuccess = !notifications.Any() });
    }

    [HttpPost]
    public IActionResult PrepareCreateConnection(long scheduleTechnologyId, long agentId, long scheduleId)
    {
        // Builds the schedule pop-in form with technology, agent and target schedule fixed up
        // front, then loads the domains allowed for that technology. This model is created without
        // the context accessor.
        ConnectivityConnectionActionViewModel viewmodel = new ConnectivityConnectionActionViewModel();
        viewmodel.TechnologyId = scheduleTechnologyId;
        viewmodel.ConnectionAgentSelected = agentId;
        viewmodel.ScheduleIdTolink = scheduleId;
        LoadDomainFilter(viewmodel);
        viewmodel.DisplayInPopIn = true;
        return PartialView("~/Areas/Import/Views/ScheduleHistory/_ScheduleCreateConnectionContentPopIn.cshtml", viewmodel);
    }

    /// <summary>
    /// Calls the connectivity API and blocks on .Result, then turns the outcome into a single
    /// notification. Success requires both a successful HTTP response and IsConnectionOk. On
    /// failure the message is the joined ComplementMessage values, else the problem-details title
    /// and detail, else empty.
    /// </summary>
    private UserNotification CheckConnectionFromParameters(long agentId, ScheduleTechnology technology, List<ConnectivityParameters> settings, bool fromStepper, string connectionName = "")
    {
        try
        {
            // Get a response for connectivity api
            HttpClientDetailedResponse<TestConnectionResponse> testConnectionResponse = ConnectivityApiClient.TestConnection(agentId, settings,
                                                                                                                       technology.InternalName).Result;
            // With && short-circuiting, ResponseObject is only dereferenced after IsSuccess is
            // true.
            bool success = testConnectionResponse.IsSuccess && testConnectionResponse.ResponseObject.IsConnectionOk;

            string typeOfMessage = success ? "success" : "error";
            string message = "";

            if (success && fromStepper)
            {
                message = UITranslationProvider.GetLabel("UIImportConnection", "testConnectionSuccessFromStepperMessage");
            }
            else if (success)
            {
                message = UITranslationProvider.GetLabelFormat("UIImportConnection", "testConnectionSuccessMessage", connectionName);
            }
            else if (testConnectionResponse.ResponseObject != null)
            {
                // Return messages are joined with " ; ", so messages a and b give "a ; b".
                message = string.Join(" ; ", testConnectionResponse.ResponseObject.ReturnMessages.Select(m => m.ComplementMessage).ToList());
            }
            else if (testConnectionResponse.ProblemDetails != null)
            {
                message = testConnectionResponse.ProblemDetails.Title + " : " + testConnectionResponse.ProblemDetails.Detail;
            }

            UserNotification notification = new UserNotification(typeOfMessage, message);

            return notification;
        }

        catch (Exception ex)
        {
            Logger.Error("Error occurred while testing connection - Message : " + ex.Message);

            string message = "";
            // Blocking on .Result wraps task failures in an AggregateException, so an HTTP request
            // failure appears as the inner exception. That case is reported as the agent not being
            // available, in stepper or list wording.
            if (ex.InnerException != null && ex.InnerException is HttpRequestException)
            {
                if (fromStepper)
                {
                    message = UITranslationProvider.GetLabel("UIImportConnection", "testConnectionAgentNotAvailableFromStepperMessage");
                }
                else
                {
                    message = UITranslationProvider.GetLabelFormat("UIImportConnection", "testConnectionAgentNotAvailableMessage", connectionName);
                }
            }
            else
            {
                message = UITranslationProvider.GetLabelFormat("UIImportConnection", "testConnectionErrorMessage", connectionName);
            }

            UserNotification notification = new UserNotification("error", message);

            return notification;
        }
    }

    private UserNotification? CheckConnectionFromId(long connectionId)
    {
        // Both lookups pass true as a second argument. A null connector makes this method return
        // null, so TestConnection adds nothing; a null technology gives an error naming the
        // connection.
        ScheduleConnector? connection = ScheduleConnectorService.GetById(connectionId, true);
        if (connection != null)
        {
            ScheduleTechnology? technology = ScheduleTechnologyService.GetById(connection.ScheduleTechnologyId.Value, true);
            if (technology != null)
            {
                // Stored settings are sent without condition filtering, each as SettingKey with
                // its string value, unlike the stepper test.
                List<ConnectivityParameters> settings = ScheduleSettingService.GetByConnector(connectionId)
                                                                              .Select(s => new ConnectivityParameters(s.SettingKey,
                                                                                                                       s.GetStringValue())).ToList();
                UserNotification notification = CheckConnectionFromParameters(connection.AgentId.Value, technology, settings, false,
                                                                              connection.Name);

                return notification;
            }
            else
            {
                string message = UITranslationProvider.GetLabelFormat("UIImportConnection", "testConnectionMissingTechnologyMessage", connection.Name);
                return new UserNotification("error", message);
            }
        }

        return null;
    }

    /// <summary>
    /// Method that the connection agent availables.
    /// </summary>
    private void LoadConnectionAgents(ConnectivityConnectionActionViewModel parameterViewModel)
    {
        // Every agent is offered without filtering by technology. The selected agent is always
        // reset to the technology's default.
        IEnumerable<ScheduleAgent> agents = ScheduleAgentService.GetAll();
        ScheduleTechnology technology = ScheduleTechnologyService.GetById(parameterViewModel.TechnologyId.Value);
        parameterViewModel.ConnectionAgentSelected = technology.DefaultScheduleAgentId;

        foreach (ScheduleAgent agent in agents)
        {
            SelectListItem item = new()
            {
                Value = agent.Id.Value.ToString(),
                Text = agent.InternalName
            };
            parameterViewModel.ConnectionAgents.Add(item);
        }
    }

    /// <summary>
    /// Offers only domains in which one of the user's roles grants the technology's application
    /// feature. On an edit, domains that already hold schedules on this connection are disabled and
    /// pre-selected. If nothing ends up selected, every offered domain is selected.
    /// </summary>
    private void LoadDomainFilter(ConnectivityConnectionActionViewModel parameterViewModel)
    {
        INavigationRightsCache alr = ActiveUserRightsProvider.GetNavigationRights();

        ScheduleTechnology technology = ScheduleTechnologyService.GetById(parameterViewModel.TechnologyId.Value);
        ApplicationFeature applicationFeatureForTechnology = ApplicationFeatureService.GetByName(technology.InternalName);
        // Uses the cached navigation rights: first every role that has the feature in any domain,
        // then all domains of those roles, each listed once.
        IEnumerable<long?> roleIdsWithApplicationFeatureRights = alr.UserDomainRoleApplicationFeature
                                                                  .Where(udraf => udraf.ApplicationFeatureId == applicationFeatureForTechnology.Id)
                                                                  .Select(udraf => udraf.RoleId).Distinct();
        List<Domain> allDomainForUser = alr.AllUserRoleAndDomains.Where(urd => roleIdsWithApplicationFeatureRights.Contains(urd.RoleId.Value))
                                           .Select(urd => urd.Domain!).Distinct().ToList();

        List<long> domainsIdWithSameSchedule = new List<long>();
        if (parameterViewModel.ConnectionId.HasValue)
        {
            // Domains of the schedules already using this connection are gathered; each
            // DomainId.Value throws if a schedule has none.
            IEnumerable<Schedule> schedules = ScheduleService.GetAllByConnection(parameterViewModel.ConnectionId.GetValueOrDefault());
            domainsIdWithSameSchedule = schedules.Select(s => s.DomainId.Value).Distinct().ToList();
        }
        
        foreach (Domain domain in allDomainForUser)
        {
            DomainFilterItemViewModel item = new DomainFilterItemViewModel
            {
                Value = domain.Id.GetValueOrThrow().ToString(),
                Enabled = !domainsIdWithSameSchedule.Contains(domain.Id.GetValueOrDefault()),
                Label = domain.GetLabel(),
                CssClass = "domain-filter-item-cb"
            };

            parameterViewModel.Domains.Add(item);
            // Example: the user may offer domains 1, 2 and 3, and the connection has a schedule in
            // domain 2. Domain 2 is then disabled and appended to SelectedDomainIds, next to any
            // ids already posted.
            if (item.Enabled == false)
            {
                if (parameterViewModel.SelectedDomainIds == null)
                {
                    parameterViewModel.SelectedDomainIds = new List<string>();
                }

                parameterViewModel.SelectedDomainIds.Add(item.Value);
            }
        }

        // Sorting by label happens after the list is filled, so the disabled flags and the
        // selection are unaffected.
        parameterViewModel.Domains = parameterViewModel.Domains.OrderBy(d => d.Label).ToList();

        // A new connection with no posted selection therefore starts with all offered domains
        // ticked.
        if (parameterViewModel.SelectedDomainIds == null || parameterViewModel.SelectedDomainIds.Count == 0)
        {
            parameterViewModel.SelectedDomainIds = parameterViewModel.Domains.Select(d => d.Value).ToList();
        }
    }

    /// <summary>
    /// Turns the condition-filtered items into ScheduleSettingsEntry objects. Each carries the
    /// model's ConnectionId, the item's SettingId and its value converted with the definition's
    /// DataType.
    /// </summary>
    private List<ScheduleSettingsEntry> SettingGenerator(ConnectivityConnectionActionViewModel connectivityConnectionModel)
    {
        List<ScheduleSettingsEntry> toReturn = new List<ScheduleSettingsEntry>();
        List<SettingItemModel> settingModels = FilterSettingItemModelWithRightCondition(connectivityConnectionModel.ScheduleParameters.Settings);

        foreach (SettingItemModel? viewModel in settingModels)
        {
            SettingItemModel setting = viewModel;
            ISettingDefinition settingDefinition = SettingDefinitionService.GetById(setting.SettingDefinitionId);
            object? settingValue = setting.GetValue(settingDefinition.DataType);
            ScheduleSettingsEntry ent = new()
            {
                SettingDefinitionId = setting.SettingDefinitionId,
                SettingValue = settingValue?.ToString(),
                ConnectorId = connectivityConnectionModel.ConnectionId,
                Id = setting.SettingId
            };

            // Protected settings are skipped when the item asks to preserve the existing value or
            // still holds the literal MockPassword, so the stored secret is not overwritten.
            if (settingDefinition.DataType.Is("ProtectedString"))
            {
                if (viewModel.PreserveExistingValue)
                {
                    continue;
                }

                if (settingValue?.ToString() == "MockPassword")
                {
                    continue;
                }
            }

            toReturn.Add(ent);
        }

        return toReturn;
    }

    /// <summary>
    /// Creates or updates the connector from the posted model and saves it. For a new connector it
    /// also records the resulting id on the model.
    /// </summary>
    private void ConnectorGenerator(ConnectivityConnectionActionViewModel connectivityConnectionModel)
    {
        ScheduleConnector? connector = null;
        if (!connectivityConnectionModel.IsNew)
        {
            // The user's visible domains are needed so the update below can put back domains the
            // user cannot see.
            List<long> allowDomainsForCurrentUser = GetAllowDomainsForCurrentUser();

            connector = ScheduleConnectorService.GetById(connectivityConnectionModel.ConnectionId.Value);
            connector.ScheduleTechnologyId = connectivityConnectionModel.TechnologyId;
            connector.AgentId = connectivityConnectionModel.ConnectionAgentSelected;
            connector.Description = connectivityConnectionModel.Description;
            connector.Name = connectivityConnectionModel.Name;
            connector.IsShared = connectivityConnectionModel.IsShared;
            // We get the domainsId we shouldn't see with current user so we don't delete them from the list of domains of the connector
            IEnumerable<long> domainsIdWeDontHaveAccessTo = connector.DomainIds.Except(allowDomainsForCurrentUser);
            // The posted selection replaces the domain list, then the hidden domains taken from
            // the old list are added back. Example: stored 1, 2, 5, user allowed 1 and 2, posted
            // 1; the result is 1 then 5.
            connector.DomainIds = connectivityConnectionModel.SelectedDomainIds.Select(s => long.Parse(s)).ToList();
            connector.DomainIds.AddRange(domainsIdWeDontHaveAccessTo);

            // We must also get all domainsId who have associated schedules that we maybe don't have the right to see
            // with current technology
            IEnumerable<Schedule> schedules = ScheduleService.GetAllByConnection(connectivityConnectionModel.ConnectionId.GetValueOrDefault());
            List<long> domainsIdWithSchedule = schedules.Select(s => s.DomainId.Value).Distinct().ToList();
            // Domains of schedules using the connection are appended as well, so saving keeps
            // every domain that still holds one of its schedules.
            connector.DomainIds.AddRange(domainsIdWithSchedule);
        }
        else
        {
            // A new connector receives its service dependencies through the constructor and only
            // the posted domains.
            connector = new ScheduleConnector(DomainService, ScheduleAgentService, ScheduleTechnologyService)
            {
                ScheduleTechnologyId = connectivityConnectionModel.TechnologyId,
                DomainIds = connectivityConnectionModel.SelectedDomainIds.Select(s => long.Parse(s)).ToList(),
                AgentId = connectivityConnectionModel.ConnectionAgentSelected,
                Description = connectivityConnectionModel.Description,
                Name = connectivityConnectionModel.Name,
                IsShared = connectivityConnectionModel.IsShared
            };
        }

        // Tracking properties are set from the current user id before the save.
        connector.ManageTrackingProperties(NavigationContextManager.UserId);
        ScheduleConnectorService.Save(connector);

        if (connectivityConnectionModel.IsNew)
        {
            // The connector's Id after Save is copied into the model, so callers can write
            // settings and link schedules against the new connection.
            connectivityConnectionModel.ConnectionId = connector.Id;
        }
    }

    /// <summary>
    /// Method that obtains all domainsId for current role and user, technique.
    /// </summary>
    private List<long> GetAllowDomainsForCurrentUser()
    {
        // Unlike LoadDomainFilter, roles are not filtered by feature. Any role with at least one
        // application feature in the cached rights counts, and each of its domains is returned
        // once.
        INavigationRightsCache alr = ActiveUserRightsProvider.GetNavigationRights();
        IEnumerable<long?> roleidsWithAllDashboardPropertyAccess = alr.UserDomainRoleApplicationFeature.Select(udraf => udraf.RoleId).Distinct();

        return alr.AllUserRoleAndDomains.Where(urd => roleidsWithAllDashboardPropertyAccess.Contains(urd.RoleId.Value))
                  .Select(urd => urd.Domain.Id.Value).Distinct().ToList();
    }
}
