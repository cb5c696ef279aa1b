/*
 * Serves the schedule import wizard of the Import area. The full-page actions (create by
 * technology, create by category, edit one schedule) each build a ScheduleImportActionViewModel
 * with the same Import labels, fill its choices and render ScheduleImportAction.cshtml. The
 * smaller endpoints return the partials or JSON that the page asks for step by step: scheduler
 * information, connections, connection parameters, trigger, discover elements and summary. Bulk
 * trigger editing takes two calls: ChangeTriggerSchedules renders a pop-in from the triggers the
 * selected schedules share, then EditScheduleImportAction stores one new trigger on all of them
 * and refreshes the executor. No controller field carries data between steps; the posted models
 * and ViewData["technologies"] do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    [Area("Import")]
    public partial class ScheduleController : CalreVikControllerBase
    {
        /// <summary>
        /// Builds the creation page for one technology. When GetById returns null, the same view is
        /// still rendered, with a model that holds only the labels and no technology, choices or
        /// rollback URL.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        /// <summary>
        /// Manages the creation import action.
        /// </summary>
        /// <param name="technologyId">The schedule technology identifier.</param>
        /// <returns></returns>
        public IActionResult CreateScheduleImport(long technologyId)
        {
            // The label properties name this action for the page layout, and ActionTrackingContext
            // files the tracked action under Import.
            ScheduleImportActionViewModel model = new ScheduleImportActionViewModel(ScheduleTriggerModelService, ScheduleTechnologyService, ScheduleAgentService,
                ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "Schedule",
                ActionLabel = "CreateScheduleImport",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            var selectedScheduleTechnology = ScheduleTechnologyService.GetById(technologyId);
            if (selectedScheduleTechnology != null)
            {
                // The technology's id, internal name and category are copied first, because every
                // choice list below is computed from them.
                model.ScheduleTechnologySelected = selectedScheduleTechnology.Id.Value;
                model.ScheduleTechnologyName = selectedScheduleTechnology.InternalName;
                model.ScheduleTechnologyCategory = selectedScheduleTechnology.CategoryInternalName;

                ScheduleTechnologyMenu scheduleTechnologyMenu = ScheduleTechnologyMenuService.GetByScheduleTechnology(selectedScheduleTechnology.Id.Value);
                // The menu's internal name becomes ActiveMenuPath, the same field the other
                // full-page actions set from their menu name.
                model.ActiveMenuPath = scheduleTechnologyMenu.Menu.InternalName;
                // Cancelling leads back to the schedule list of this technology, built from the
                // technologyId of the request.
                model.RollBack = Url.Action("Schedule", "ScheduleByTechnology", new {area = "Import", id = technologyId});

                // Every category picks its technology, connection, agent and trigger on the same form.
                model.Load(null);
                // Load runs before the lists are computed, and both lists use the category and
                // technology id set above.
                var technologies = GetScheduleTechnologies(model.ScheduleTechnologyCategory, model.ScheduleTechnologySelected);
                model.ScheduleTechnologiesChoices = technologies;
                model.ScheduleConnectorsChoices = GetScheduleConnection(model.ScheduleTechnologyCategory, model.ScheduleTechnologySelected);
                // The same technology list is also placed in ViewData, so the view can reach it
                // apart from the model.
                ViewData["technologies"] = technologies;
                // The category is matched by exact internal name. A Csv schedule only gets an
                // uncentred layout and skips the agent lookup, so NoScheduleAgent keeps its
                // default.
                if (selectedScheduleTechnology.CategoryInternalName == "Csv")
                {
                    model.CenteredElement = false;
                }
                else // If the schedule who is created is not a CSV, check for a compatible agent.
                {
                    // The flag comes from whether any agent exists at all: zero agents gives true,
                    // and one or more gives false.
                    model.NoScheduleAgent = !ScheduleAgentService.GetAll().Any();
                }
            }

            // Creation and editing share this view. The edit action sets ScheduleId where this one
            // does not.
            return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", model);
        }

        /// <summary>
        /// Returns only the scheduler-information partial. Its model is filled with nothing but the
        /// technology choices for the given category and optional technology id, and nothing is
        /// loaded into it.
        /// </summary>
        [HttpGet]
        /// <summary>
        /// Gets the Scheduler information (Technology, connection, agent, periodicity).
        /// </summary>
        /// <param name="scheduleTechnologyCategory">The category of the technology.</param>
        /// <param name="scheduleTechnologySelected">The identifier of the schedule technology.</param>
        /// <returns></returns>
        public IActionResult ScheduleInformationView(string scheduleTechnologyCategory, long? scheduleTechnologySelected)
        {
            var technologies = GetScheduleTechnologies(scheduleTechnologyCategory, scheduleTechnologySelected);
            ScheduleImportActionViewModel model = new ScheduleImportActionViewModel(ScheduleTriggerModelService, ScheduleTechnologyService, ScheduleAgentService, ContextAccessor);
            model.ScheduleTechnologiesChoices = technologies;
            ViewData["technologies"] = technologies;
            return PartialView("~/Areas/Import/Views/Schedule/_ScheduleInformation.cshtml", model);
        }



        /// <summary>
        /// Gets the connections by the type of the selected technology.
        /// </summary>
        /// <param name="selectedTechnologyId">The selected technology identifier.</param>
        /// <returns></returns>
        public IActionResult GetConnectionByTechnology(long? selectedTechnologyId)
        {
            // Passes an empty category string together with the technology id, which may be null.
            // The resulting list is returned as JSON rather than as a view.
            var connections = GetScheduleConnection("", selectedTechnologyId);
            return Json(connections);
        }

        /// <summary>
        /// Gets the connection parameters.
        /// </summary>
        /// <param name="selectedConnectionId">The selected connection identifier.</param>
        /// <returns></returns>
        public IActionResult GetConnectionParameter(long? selectedConnectionId)
        {
            // Without a connection id the answer is 204 No Content, and no settings are queried.
            if (!selectedConnectionId.HasValue)
            {
                return NoContent();
            }
            else
            {
                // This model is built with the lighter constructor. Only its Parameter.Settings
                // list is filled below.
                ScheduleImportActionViewModel model = new ScheduleImportActionViewModel(ContextAccessor);
                var connectionParameter = ScheduleSettingService.GetByConnector(selectedConnectionId.Value);
                foreach (var connectionPram in connectionParameter)
                {
                    // Settings whose data type is ProtectedString are skipped, so their values are
                    // never added to the partial. Every other setting becomes one
                    // SettingItemModel, kept in the order GetByConnector returns them.
                    if (connectionPram.SettingDefinition.DataType.InternalName != "ProtectedString")
                    {
                        SettingItemModel item = new SettingItemModel();
                        item.Load(connectionPram);
                        model.Parameter.Settings.Add(item);
                    }
                    
                }
                return PartialView("~/Areas/Import/Views/Schedule/_ConnectorParameters.cshtml", model);
            }

        }

        /// <summary>
        /// The model is bound from the request, and the frequency fields are then filled in before
        /// the trigger partial is rendered.
        /// </summary>
        [HttpGet]
        /// <summary>
        /// Retrieves the view containing the trigger informations.
        /// </summary>
        /// <param name="model">The model used for the trigger view.</param>
        /// <returns></returns>
        public IActionResult ScheduleTriggerView(ScheduleImportActionViewModel model)
        {
            // The Immediate and Daily frequency ids are looked up by name on each call and stored
            // on the model for the view.
            model.FrequencyImmediateId = ScheduleFrequencyService.GetByName("Immediate").Id;
            model.FrequencyDailyId = ScheduleFrequencyService.GetByName("Daily").Id;
            model.LoadDayOfTheWeek();
            // Immediate becomes the preselected frequency and replaces any FrequencySelected that
            // came with the request.
            model.FrequencySelected = model.FrequencyImmediateId;
            return PartialView("~/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml", model);
        }

        [HttpGet]
        /// <summary>
        /// Retrieves the view containing the discover element interface.
        /// </summary>
        /// <returns></returns>
        public IActionResult DiscoverElementView()
        {
            // The discover-element partial is rendered without a model.
            return PartialView("~/Areas/Import/Views/Schedule/_ScheduleDiscoverElement.cshtml");
        }

        [HttpPost]
        /// <summary>
        /// Gets the summary view.
        /// </summary>
        /// <param name="scheduleImportActionModel">The schedule import action model.</param>
        /// <param name="filtersModel">The filters model.</param>
        /// <returns></returns>
        public IActionResult GetSummaryView(ScheduleImportActionViewModel scheduleImportActionModel, ScheduleFiltersImportViewModel filtersModel)
        {
            // Each part of the summary is filled only when its id was posted. A missing part keeps
            // the summary model's default.
            var summaryModel = new ScheduleSummaryViewModel();

            if (scheduleImportActionModel.ScheduleConnectionSelected != null)
            {

                var scheduleConnection = ScheduleConnectorService.GetById(scheduleImportActionModel.ScheduleConnectionSelected.Value, false);
                summaryModel.ScheduleConnectionName = scheduleConnection.Name;
            }

            if (scheduleImportActionModel.ScheduleTechnologySelected != null)
            {
                var scheduleTechnology = ScheduleTechnologyService.GetById((long)scheduleImportActionModel.ScheduleTechnologySelected, false);
                summaryModel.ScheduleTechnologyName = scheduleTechnology.InternalName;
            }

            if (scheduleImportActionModel.FrequencySelected != null)
            {
                // The frequency's label from GetLabel(null) is passed to the posted model, which
                // turns it into the periodicity text.
                var frequencyLabel = ScheduleFrequencyService.GetById(scheduleImportActionModel.FrequencySelected.Value, false).GetLabel(null);
                summaryModel.PeriodicityString = scheduleImportActionModel.GetPeriodicityToString(frequencyLabel);
            }

            // SelectRecursive walks the discovered tree through ChildElement, and only elements
            // marked Selected are kept. A selected child therefore appears even when its parent
            // was not selected.
            summaryModel.DiscoverElements = scheduleImportActionModel.DiscoverElements.SelectRecursive(repository => repository.ChildElement)
                .Where(r => r.Selected).ToList();
            // With no filters model posted, ScheduleFilters becomes null instead of failing.
            summaryModel.ScheduleFilters = filtersModel?.ScheduleFilters;
            summaryModel.Description = scheduleImportActionModel.Description;
            // FilterAvailable is true only for a non-null filter set with at least one setting.
            // Zero settings gives false.
            summaryModel.FilterAvailable = summaryModel.ScheduleFilters != null && summaryModel.ScheduleFilters.Settings.Count > 0;

            // Special case if the technology is flow table, force a structure to model.DiscoverElements.
            if (summaryModel.ScheduleTechnologyName == "FlowTable") 
                summaryModel.DiscoverElements.Add(new DiscoverElementsActionViewModel { InternalName = scheduleImportActionModel.ImportFlowColumns.DatabaseFlow + "." + scheduleImportActionModel.ImportFlowColumns.SourceFlow, Selected = true });
            
            // For FlowTable the view receives one extra selected element named after the database
            // flow and the source flow joined by a dot, for example "Db" and "Src" give "Db.Src".
            return PartialView("~/Areas/Import/Views/Schedule/_ScheduleSummary.cshtml", summaryModel);
        }

        /// <summary>
        /// Builds the creation page for a whole category. Unlike CreateScheduleImport, no single
        /// technology is selected beforehand.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult CreateScheduleImportByCategory(string category)
        {
            ScheduleImportActionViewModel model = new ScheduleImportActionViewModel(ScheduleTriggerModelService, ScheduleTechnologyService, ScheduleAgentService,
                ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "Schedule",
                ActionLabel = "CreateScheduleImportByCategory",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import"
            };

            #region Licence Verification
            
            // The licence check runs before anything is loaded. All technologies of the category
            // go to the licence service at once, and a false result ends the request with a
            // redirect.
            var scheduleTechnologies = ScheduleTechnologyService.GetByCategory(category);
            bool hasLicence = LicenceManagementService.GetLicenceByTechnologyConnectivity(scheduleTechnologies);
            // The menu name is computed before the check, because both the licence redirect and
            // the rendered page use it.
            string currentMenuName = ActiveMenuLv2(category);

            if (!hasLicence)
            {
                // returnUrl points back at this same action and category, so the licence page can
                // link back here.
                var returnUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { category, area = "Import" });
                
                // An empty area sends the redirect to the Licence controller outside the Import
                // area.
                return RedirectToAction("MissingModuleLicence", "Licence", new { area = "", activeMenu = currentMenuName, returnUrl });
            }

            #endregion

            // A null or empty category leaves ScheduleTechnologyCategory at the model's default.
            if (!string.IsNullOrEmpty(category))
            {
                model.ScheduleTechnologyCategory = category;
            }

            // No technology is set before Load, so the choice lists use whatever
            // ScheduleTechnologySelected the model holds by then.
            model.Load(null);
            var technologies = GetScheduleTechnologies(model.ScheduleTechnologyCategory, model.ScheduleTechnologySelected);
            model.ScheduleTechnologiesChoices = technologies;
            model.ScheduleConnectorsChoices = GetScheduleConnection(model.ScheduleTechnologyCategory, model.ScheduleTechnologySelected);
            ViewData["technologies"] = technologies;
            // Here the Csv test reads the requested category rather than a loaded technology's
            // category.
            if (category == "Csv")
            {
                model.CenteredElement = false;
            }
            else // If the schedule who is created is not a CSV, check for a compatible agent.
            {
                model.NoScheduleAgent = !ScheduleAgentService.GetAll().Any();
            }

            model.ActiveMenuPath = currentMenuName;
            // Unlike the technology page, the rollback URL here comes from
            // DefineRedirectUrlForCreateScheduleImportByCategory.
            model.RollBack = DefineRedirectUrlForCreateScheduleImportByCategory();
            return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", model);
        }

        [HttpPost]
        /// <summary>
        /// Changes (bulk editing)the trigger window pop up.
        /// </summary>
        /// <param name="scheduleIds"></param>
        /// <returns></returns>
        public IActionResult ChangeTriggerSchedules(string scheduleIds)
        {
            // The raw id string is logged as it was posted.
            Logger.Debug("Changed trigger list of schedules " + scheduleIds);

            // ActionLabel reuses the create-by-category name. SelectedScheduleIds keeps the posted
            // string, and the code below reads it back through SelectedScheduleIdsList.
            ScheduleImportActionViewModel model = new ScheduleImportActionViewModel(ScheduleTriggerModelService, ScheduleTechnologyService,
                ScheduleAgentService, ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "Schedule",
                ActionLabel = "CreateScheduleImportByCategory",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import",
                SelectedScheduleIds = scheduleIds,
                CenteredElement = false
            };

            // These LINQ queries are deferred. Each later Count, First, All or Select enumerates
            // them again, which calls ScheduleService and ScheduleTriggerService again.
            var selectedSchedules = model.SelectedScheduleIdsList.Select(s => ScheduleService.GetById(s));
            // Distinct counts a shared trigger once. For example, three schedules on triggers 5, 5
            // and 8 give two triggers.
            var selectedTriggersIds = selectedSchedules.Select(s => s.ScheduleTriggerId).Distinct();
            var selectedTriggers = selectedTriggersIds.Select(t => ScheduleTriggerService.GetById(t));
            // With exactly one distinct trigger, the pop-in is loaded from that trigger and the
            // first schedule, in UTC.
            if (selectedTriggers.Count() == 1)
            {
                model.Load(selectedTriggers.First(), selectedSchedules.First(), TimeZoneInfo.Utc.Id);
            }
            else
            {
                // Several triggers are merged by hand. The frequency ids and the day list are
                // prepared first, then narrowed to what all the triggers share.
                model.FrequencyImmediateId = ScheduleFrequencyService.GetByName("Immediate").Id;
                model.FrequencyDailyId = ScheduleFrequencyService.GetByName("Daily").Id;
                model.LoadDayOfTheWeek();

                //load frequency
                if (selectedTriggers.Select(t => t.ScheduleFrequencyId).Distinct().Count() > 1)
                {
                    // Triggers with different frequencies leave no frequency selected and switch
                    // off automatic frequency binding. In that case the days are left as
                    // LoadDayOfTheWeek set them.
                    model.FrequencySelected = null;
                    model.AutoBindFrenquencies = false;
                }
                else
                {
                    if (selectedTriggers.Select(t => t.ScheduleTime).Distinct().Count() > 1)
                    {
                        // Differing schedule times reset BeginHours to a zero TimeSpan, that is
                        // midnight.
                        model.BeginHours = new TimeSpan();
                    }
                    // A day is ticked only when every trigger runs on it, so Monday set on one of
                    // two triggers stays unticked. In DaysOfWeek, index 0 is Sunday and indexes 1
                    // to 6 are Monday to Saturday.
                    model.DaysOfWeek.ElementAt(1).Selected = selectedTriggers.All(t => t.Monday);
                    model.DaysOfWeek.ElementAt(2).Selected = selectedTriggers.All(t => t.Tuesday);
                    model.DaysOfWeek.ElementAt(3).Selected = selectedTriggers.All(t => t.Wednesday);
                    model.DaysOfWeek.ElementAt(4).Selected = selectedTriggers.All(t => t.Thursday);
                    model.DaysOfWeek.ElementAt(5).Selected = selectedTriggers.All(t => t.Friday);
                    model.DaysOfWeek.ElementAt(6).Selected = selectedTriggers.All(t => t.Saturday);
                    model.DaysOfWeek.ElementAt(0).Selected = selectedTriggers.All(t => t.Sunday);

                }
            }
            // The technology id is taken from the first selected schedule only.
            model.ScheduleTechnologySelected = selectedSchedules.First().GetScheduleTechnologyId();
            return PartialView("~/Areas/Import/Views/Schedule/_EditTriggerSchedulePopIn.cshtml", model);
        }

        [HttpPost]
        /// <summary>
        /// Edits the scheduleImportAction and gives back a confirmation of edition.
        /// </summary>
        /// <param name="scheduleImportActionModel">The schedule import action model.</param>
        /// <returns></returns>
        public IActionResult EditScheduleImportAction(ScheduleImportActionViewModel scheduleImportActionModel)
        {
            // The day selection, frequency and begin time are gathered into one entry, which
            // becomes the trigger of each selected schedule.
            List<DayOfWeek> selectedDays = DaysGenerator(scheduleImportActionModel);
            CalreVik.BLL.Services.Scheduling.Management.Schedules.SchedulesEntry trigger =
                new CalreVik.BLL.Services.Scheduling.Management.Schedules.SchedulesEntry()
                {
                    ScheduleFrequencyId = scheduleImportActionModel.FrequencySelected,
                    ScheduleTime = scheduleImportActionModel.BeginHours,
                    SelectedDays = selectedDays
                };

            // Updates the triggers of the selected schedules.
            SchedulesManagementService.UpdateTriggers(scheduleImportActionModel.SelectedScheduleIdsList, trigger);
            // The executor is refreshed for the same schedule ids and the current user after the
            // triggers have been stored.
            SchedulingExecutorService.Refresh(scheduleImportActionModel.SelectedScheduleIdsList, NavigationContextManager.UserId);

            // Redirect to the technology.
            return RedirectToAction("Schedule", "ScheduleByTechnology", new {area = "Import", id = scheduleImportActionModel.ScheduleTechnologySelected });
        }

        [HttpGet]
        [RequireAuthentication]
        public IActionResult ScheduleImportAction(long id)
        {
            // Opens the edit page of one schedule. The schedule's trigger, technology, connector
            // and agent are all placed into the shared view.
            var schedule = ScheduleService.GetById(id);
            if (schedule != null)
            {
                var scheduleTrigger = ScheduleTriggerService.GetById(schedule.ScheduleTriggerId);
                var scheduleMenu = ScheduleTechnologyMenuService.GetByScheduleTechnology(schedule.GetScheduleTechnologyId().Value);
                ScheduleImportActionViewModel model = new ScheduleImportActionViewModel(ScheduleTriggerModelService, ScheduleTechnologyService, ScheduleAgentService,
                    ContextAccessor)
                {
                    AreaLabel = "Import",
                    ControllerLabel = "Schedule",
                    ActionLabel = "ScheduleImportAction",
                    DisplayingHelp = true,
                    DisplayingUserProfileButton = true,
                    ActiveActionTracking = true,
                    ActionTrackingContext = "Import",
                };
                // Load receives the user's time zone here, while the bulk pop-in loads in UTC.
                model.Load(scheduleTrigger, schedule, NavigationContextManager.UserTimeZone);
                model.ActiveMenuPath = scheduleMenu.Menu.InternalName;
                model.ScheduleId = schedule.Id;
                model.ScheduleTechnologySelected = schedule.GetScheduleTechnologyId();
                model.ScheduleConnectionSelected = schedule.ScheduleConnectorId;
                model.ScheduleAgentSelected = schedule.ScheduleAgentId.Value;
                // Cancelling leads back to the schedule list of this schedule's technology.
                model.RollBack = Url.Action("Schedule", "ScheduleByTechnology", new { area = "Import", id = schedule.GetScheduleTechnologyId() });
                model.ScheduleTechnologyName = schedule.ScheduleTechnology.InternalName;
                model.ScheduleTechnologyCategory = schedule.ScheduleTechnology.CategoryInternalName;

                return View("~/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml", model);
            }

            // An unknown schedule id sends the user to the home page.
            return RedirectToAction("Index", "Home", new { area = "" });
        }
    }
}
