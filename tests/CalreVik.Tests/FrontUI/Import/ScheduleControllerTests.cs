/*
 * Exercises the Import area's schedule controllers in-process against the back-end fixture. Tests
 * seed data through the container's services, call an action on a controller built by
 * NewController, and then check the action result and read the stored state back through the
 * services. NewSchedule saves the CSV schedule that most tests start from. Several tests also read
 * Razor views from the source tree, through Source or the same upward folder walk, to prove that
 * the names a page sends or reads match the action's parameters and JSON properties. Answering<T>
 * stubs an interface with a function, and RequestServices puts such stubs ahead of the request's
 * own provider so that an action resolves them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Net.GenericHttpClient;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Import.Controllers;
using CalreVik.Front.BLL.Schedule.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CalreVik.Tests.FrontUI.Import
{
    /// <summary>
    /// The schedule controllers of the Import area, called in-process on the seeded back end
    /// (they sit behind the licence filter), with a signed-in user on the first domain.
    /// </summary>
    [Collection("BackEnd")]
    public class ScheduleControllerTests
    {
        /// <summary>
        /// The fixture shared by the "BackEnd" collection. Every test resolves its services from
        /// Container and writes to the same seeded store, so tests make their aliases unique with a
        /// fresh Guid and read back only what they created.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ScheduleControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>The controller in a request of the signed-in seeded admin; no route matches its links.</summary>
        private T NewController<T>() where T : Controller
        {
            // The administration helper builds the controller for the signed-in admin. The empty
            // RouteData and NoRouteUrlHelper then let actions that read route values or build URLs
            // run without any route table, which is why tests check the action and controller
            // names of a RedirectToActionResult rather than generated URLs.
            var controller = Administration.AdministrationRequest.NewController<T>(_backEnd);
            controller.ControllerContext.RouteData = new RouteData();
            controller.Url = new NoRouteUrlHelper();
            return controller;
        }

        /// <summary>
        /// URL helper for a controller with no routes. Every action, route or link URL comes back
        /// null, content paths come back unchanged, and any URL counts as local, so an action that
        /// builds or checks a link carries on instead of failing.
        /// </summary>
        private sealed class NoRouteUrlHelper : IUrlHelper
        {
            public ActionContext ActionContext { get; } = new ActionContext();
            public string Action(UrlActionContext actionContext) => null;
            public string Content(string contentPath) => contentPath;
            public bool IsLocalUrl(string url) => true;
            public string Link(string routeName, object values) => null;
            public string RouteUrl(UrlRouteContext routeContext) => null;
        }

        /// <summary>A schedule of a CSV technology on the first domain, saved as the import pages save it.</summary>
        private long NewSchedule(string alias)
        {
            // Saves the schedule through ISchedulesManagementService with the "Immediate"
            // frequency, the first user, the first domain in order and no selected days. The
            // technology is the one of the Csv category whose JobInternalName is "Csv", and First
            // throws if the seed has none. Id.Value throws if the save returns no Id, so callers
            // never receive a missing id. The description "read back" is what the history page
            // test expects.
            var container = _backEnd.Container;
            var technology = container.Resolve<IScheduleTechnologyService>().GetByCategory("Csv").First(t => t.JobInternalName == "Csv");
            return container.Resolve<ISchedulesManagementService>().Save(new SchedulesEntry
            {
                ScheduleFrequencyId = container.Resolve<IScheduleFrequencyService>().GetByName("Immediate").Id,
                UserId = container.Resolve<IUserService>().GetAll().First().Id,
                ScheduleTechnologyId = technology.Id,
                DomainId = container.Resolve<IDomainService>().GetAllOrdered().First().Id,
                Alias = alias,
                Description = "read back",
                SelectedDays = new List<DayOfWeek>()
            }).Id.Value;
        }

        /// <summary>
        /// Two fresh schedules are given one trigger by UpdateTriggers, and then the first alone is
        /// saved back to the Immediate frequency with a new alias. The save must report
        /// UpdateSuccess because Id is set. The trigger must stay both on the second schedule and
        /// in the trigger store, so moving one schedule off a shared trigger must not delete the
        /// trigger from under the other.
        /// </summary>
        [Fact]
        public void A_schedule_whose_trigger_is_shared_after_a_trigger_update_is_saved_and_the_other_keeps_the_trigger()
        {
            var container = _backEnd.Container;
            var first = NewSchedule("shared-" + Guid.NewGuid().ToString("N"));
            var second = NewSchedule("shared-" + Guid.NewGuid().ToString("N"));
            var management = container.Resolve<ISchedulesManagementService>();
            var frequencies = container.Resolve<IScheduleFrequencyService>();
            // One Daily entry at 04:17 is applied to both ids. The assertion that follows proves
            // the two schedules now point at the same trigger id, which is the precondition for
            // the rest of the test.
            management.UpdateTriggers(new[] { first, second }, new SchedulesEntry { ScheduleFrequencyId = frequencies.GetByName("Daily").Id, ScheduleTime = new TimeSpan(4, 17, 0), SelectedDays = new List<DayOfWeek>() });
            var schedules = container.Resolve<IScheduleService>();
            var sharedTriggerId = schedules.GetById(second).ScheduleTriggerId;
            Assert.Equal(sharedTriggerId, schedules.GetById(first).ScheduleTriggerId);

            var result = management.Save(new SchedulesEntry
            {
                Id = first,
                ScheduleFrequencyId = frequencies.GetByName("Immediate").Id,
                UserId = container.Resolve<IUserService>().GetAll().First().Id,
                ScheduleTechnologyId = schedules.GetById(first).ScheduleTechnologyId,
                DomainId = container.Resolve<IDomainService>().GetAllOrdered().First().Id,
                Alias = "moved-" + Guid.NewGuid().ToString("N"),
                SelectedDays = new List<DayOfWeek>()
            });

            Assert.Equal(ScheduleManagementResultEnum.UpdateSuccess, result.ScheduleManagementResultEnum);
            Assert.Equal(sharedTriggerId, schedules.GetById(second).ScheduleTriggerId);
            Assert.NotNull(container.Resolve<IScheduleTriggerService>().GetById(sharedTriggerId, true, true));
        }

        /// <summary>
        /// The first physical delete removes the schedule. The second, on the same id, must throw,
        /// with any exception type accepted, instead of silently succeeding, so a caller's cleanup
        /// can learn that the delete did not happen.
        /// </summary>
        [Fact]
        public void Deleting_a_schedule_that_is_already_gone_physically_lets_the_cleanup_learn_of_the_failure()
        {
            var management = _backEnd.Container.Resolve<ISchedulesManagementService>();
            var scheduleId = NewSchedule("purged-" + Guid.NewGuid().ToString("N"));
            management.DeletePhysical(scheduleId);

            Assert.ThrowsAny<Exception>(() => management.DeletePhysical(scheduleId));
        }

        /// <summary>
        /// The filter page posts one setting, using the first definition whose data type is String,
        /// with the value "dbo.*". The action must redirect to ScheduleHistory/History for the
        /// schedule, and the setting must be stored under that schedule with that value.
        /// </summary>
        [Fact]
        public void The_filters_saved_for_a_schedule_are_read_back_with_its_settings_and_lead_to_its_history()
        {
            var scheduleId = NewSchedule("filters-" + Guid.NewGuid().ToString("N"));
            var definition = _backEnd.Container.Resolve<ISettingDefinitionService>().GetAll().First(d => d.DataType.Is("String"));
            var filters = new ScheduleFiltersImportViewModel { ScheduleId = scheduleId };
            filters.ScheduleFilters.Settings.Add(new SettingItemModel { SettingDefinitionId = definition.Id.Value, StringValue = "dbo.*" });

            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ScheduleController>().EditFilterScheduleImportAction(filters));

            // The route value is compared as a boxed object, so it must be a long equal to
            // scheduleId; a boxed int of the same number would not be equal.
            Assert.Equal(("History", "ScheduleHistory", (object)scheduleId), (redirect.ActionName, redirect.ControllerName, redirect.RouteValues["id"]));
            var stored = _backEnd.Container.Resolve<IScheduleSettingService>().GetBySchedule(scheduleId);
            Assert.Contains(stored, s => s.SettingDefinitionId == definition.Id && s.SettingValue == "dbo.*");
        }

        /// <summary>
        /// The model names only the Csv technology, for which no API client service is resolved.
        /// The action must answer JSON with success false and an error containing the technology's
        /// InternalName followed by "ApiService", and the schedule count must not change. The
        /// before and after counts can be compared because tests of one xUnit collection do not run
        /// in parallel.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task An_import_through_a_technology_without_api_client_answers_its_error_and_saves_nothing()
        {
            var container = _backEnd.Container;
            var technology = container.Resolve<IScheduleTechnologyService>().GetByCategory("Csv").First(t => t.JobInternalName == "Csv");
            var before = container.Resolve<IScheduleService>().GetAll().Count();
            var model = new ScheduleImportActionViewModel { ScheduleTechnology = new ScheduleImportTechnologyViewModel { Id = technology.Id.Value } };

            var json = Assert.IsType<JsonResult>(await NewController<ScheduleController>().ScheduleImportAction(model));

            // The anonymous JSON value is serialised into a JObject so that its success and
            // errorMessage properties can be read by name.
            var answer = Newtonsoft.Json.Linq.JObject.FromObject(json.Value);
            Assert.False((bool)answer["success"]);
            Assert.Contains(technology.InternalName + "ApiService", (string)answer["errorMessage"]);
            Assert.Equal(before, container.Resolve<IScheduleService>().GetAll().Count());
        }

        /// <summary>
        /// The Bdd category is expected to be unlicensed on the fixture, so the create page
        /// redirects to Licence/MissingModuleLicence with the activeMenu route value "Import_BDD".
        /// </summary>
        [Fact]
        public void Creating_a_schedule_of_an_unlicensed_category_redirects_to_the_missing_licence_page()
        {
            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ScheduleController>().CreateScheduleImportByCategory("Bdd"));

            Assert.Equal(("MissingModuleLicence", "Licence", (object)"Import_BDD"), (redirect.ActionName, redirect.ControllerName, redirect.RouteValues["activeMenu"]));
        }

        /// <summary>
        /// Two executions are saved with start times of two hours ago and five minutes ago, "Ok"
        /// first and "InError" second. The DataSourceRequest is empty and asks for no sort, yet the
        /// grid must list "InError" before "Ok". The history is therefore ordered newest start
        /// first, not by save order.
        /// </summary>
        [Fact]
        public void The_history_lists_the_executions_of_a_schedule_latest_first()
        {
            var alias = "history-" + Guid.NewGuid().ToString("N");
            var scheduleId = NewSchedule(alias);
            var userId = _backEnd.Container.Resolve<IUserService>().GetAll().First().Id;
            var histories = _backEnd.Container.Resolve<IScheduleExecutionHistoriesManagementService>();
            histories.Save(scheduleId, userId, "Ok", startTime: DateTime.UtcNow.AddHours(-2), endTime: DateTime.UtcNow.AddHours(-2).AddMinutes(1));
            histories.Save(scheduleId, userId, "InError", startTime: DateTime.UtcNow.AddMinutes(-5), endTime: DateTime.UtcNow);

            var result = Assert.IsType<JsonResult>(NewController<ScheduleHistoryController>().GetHistorical(scheduleId, new DataSourceRequest()));

            var rows = ((DataSourceResult)result.Value).Data.Cast<ScheduleHistoryGridViewModel>().ToList();
            Assert.Equal(new[] { "InError", "Ok" }, rows.Select(r => r.Status));
        }

        /// <summary>
        /// Checks the run detail page on two sides. First its source is read from the project tree
        /// to make sure each grid's read action and the connection link send the id under a name
        /// the target action binds. Then the actions are called with those ids. The saved result
        /// has code "ErrorLoadingFieldValue" and value "2", and the general grid row's Information
        /// must end with ":2".
        /// </summary>
        [Fact]
        public void The_run_detail_page_reads_its_results_and_opens_its_connection_by_the_names_it_sends()
        {
            var scheduleId = NewSchedule("detail-" + Guid.NewGuid().ToString("N"));
            var userId = _backEnd.Container.Resolve<IUserService>().GetAll().First().Id;
            var executionId = _backEnd.Container.Resolve<IScheduleExecutionHistoriesManagementService>()
                .Save(scheduleId, userId, "InWarning", startTime: DateTime.UtcNow.AddMinutes(-1), endTime: DateTime.UtcNow).Value;
            _backEnd.Container.Resolve<IScheduleExecutionResultsManagementService>()
                .CreateScheduleExecutionResult(executionId, ScheduleExecutionResultStatusEnum.InWarning, "ErrorLoadingFieldValue", "2");
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder until it reaches the one holding
            // src/CalreVik.Front.UI. If no ancestor holds that folder, Parent eventually becomes
            // null and the loop throws.
            while (!Directory.Exists(Path.Combine(root.FullName, "src/CalreVik.Front.UI")))
                root = root.Parent;
            var page = File.ReadAllText(Path.Combine(root.FullName, "src/CalreVik.Front.UI/Areas/Import/Views/ScheduleHistoryDetail/ScheduleHistoryDetail.cshtml"));

            // Each result grid reads the run under the name of its action's parameter, as MVC binds it.
            var reads = Regex.Matches(page, @"read\.Action\(""(\w+)"", ""ScheduleHistoryDetail"", new \{ area = ""Import"", (\w+) = Model\.ScheduleExecutionId");
            // The page must hold exactly four result grid reads, so adding or removing a grid
            // changes this count.
            Assert.Equal(4, reads.Count);
            foreach (Match read in reads)
            {
                // Each captured action must exist on ScheduleHistoryDetailController; otherwise
                // GetMethod returns null and the test fails. It must also have a parameter whose
                // name matches the captured route key, ignoring case, as MVC model binding does.
                Assert.Contains(typeof(ScheduleHistoryDetailController).GetMethod(read.Groups[1].Value).GetParameters(),
                    p => string.Equals(p.Name, read.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
            }
            var result = Assert.IsType<JsonResult>(NewController<ScheduleHistoryDetailController>().GetGeneralGridData(executionId, new DataSourceRequest()));
            var row = Assert.Single(((DataSourceResult)result.Value).Data.Cast<ScheduleHistoryDetailGeneralGridViewModel>());
            Assert.EndsWith(":2", row.Information);

            // The connection link goes through GotoConnection to the connection's page.
            var link = Regex.Match(page, @"Url\.Action\(""GotoConnection"", ""ScheduleHistory"", new \{ area = ""Import"", (\w+) = ").Groups[1].Value;
            // The route key the link uses must be the name of GotoConnection's single parameter.
            // GotoConnection(7) must then put 7, as a long, under the parameter name of
            // ConnectivityConnectionController.ConnectivityConnectionAction(long). That name is
            // looked up by reflection, so renaming the parameter breaks this test rather than the
            // link.
            Assert.Equal(typeof(ScheduleHistoryController).GetMethod("GotoConnection").GetParameters().Single().Name, link, ignoreCase: true);
            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ScheduleHistoryController>().GotoConnection(7));
            var target = typeof(ConnectivityConnectionController).GetMethod("ConnectivityConnectionAction", new[] { typeof(long) }).GetParameters().Single().Name;
            Assert.Equal(7L, redirect.RouteValues[target]);
        }

        /// <summary>
        /// Opens the history page of a fresh schedule. It checks the full path of the view the page
        /// picks, and that the model carries the alias and the "read back" description saved by
        /// NewSchedule.
        /// </summary>
        [Fact]
        public void The_history_page_reads_the_schedule_back()
        {
            var alias = "page-" + Guid.NewGuid().ToString("N");
            var scheduleId = NewSchedule(alias);

            var view = Assert.IsType<ViewResult>(NewController<ScheduleHistoryController>().History(scheduleId));

            Assert.Equal("~/Areas/Import/Views/ScheduleHistory/ScheduleHistory.cshtml", view.ViewName);
            var model = Assert.IsType<ScheduleHistoryViewModel>(view.Model);
            Assert.Equal(alias, model.ScheduleBaseInfos.Alias);
            Assert.Equal("read back", model.ScheduleBaseInfos.Description);
        }

        /// <summary>
        /// Three settings are stored directly through IScheduleSettingService: MetadataType with an
        /// existing metadata type id, AssociationDefinition with an id that matches no definition,
        /// and the first ProtectedString setting with a secret. The history page must show the
        /// metadata type id as an integer, turn the missing association into an empty list, and
        /// leave out every ProtectedString setting.
        /// </summary>
        [Fact]
        public void The_history_page_of_a_csv_schedule_shows_its_stored_number_hides_its_password_and_an_association_no_longer_there()
        {
            var container = _backEnd.Container;
            var scheduleId = NewSchedule("settings-" + Guid.NewGuid().ToString("N"));
            var definitions = container.Resolve<ISettingDefinitionService>();
            var stored = container.Resolve<IScheduleSettingService>();
            // Stores one setting for the schedule under the first definition matching the
            // predicate. The value goes through the entity's SetValue before the ScheduleSetting
            // is saved.
            void Store(Func<CalreVik.BLL.Core.Entities.Settings.Abstractions.ISettingDefinition, bool> which, string value)
            {
                var setting = new CalreVik.BLL.Core.Entities.Scheduler.ScheduleSetting(definitions) { ScheduleId = scheduleId, SettingDefinitionId = definitions.GetAll().First(which).Id };
                setting.SetValue(value);
                stored.Save(setting);
            }
            var metadataTypeId = container.Resolve<IMetadataTypeService>().GetAll().First().Id.Value;
            // One thousand above the highest association definition id, so no definition has this
            // id. Max throws if there are no definitions at all.
            var removedAssociationId = container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationDefinitionService>().GetAll().Max(d => d.Id.Value) + 1000;
            Store(d => d.SettingKey == "MetadataType", metadataTypeId.ToString());
            Store(d => d.SettingKey == "AssociationDefinition", removedAssociationId.ToString());
            Store(d => d.DataType.Is("ProtectedString"), "Secret-1");

            var view = Assert.IsType<ViewResult>(NewController<ScheduleHistoryController>().History(scheduleId));

            var settings = Assert.IsType<ScheduleHistoryViewModel>(view.Model).ScheduleParameters.Settings;
            Assert.Equal(metadataTypeId, settings.Single(s => s.SettingName == "MetadataType").IntegerValue);
            Assert.Empty((System.Collections.IEnumerable)settings.Single(s => s.SettingName == "AssociationDefinition").JsonDeserialise);
            Assert.DoesNotContain(settings, s => s.ValueType == "ProtectedString");
        }

        /// <summary>
        /// A PostgreSQL schedule and a shared connection are given the same agent, technology and
        /// Server value. The history page must offer that connection, and its rendered add button
        /// must submit a form that posts. That form must post with the page's antiforgery token to
        /// LinkConnectionToSchedule, and the action must link the connection to the schedule and
        /// return to the history page.
        /// </summary>
        [Fact]
        public async Task The_history_page_links_the_connection_of_the_same_settings_by_a_post_with_its_antiforgery_token()
        {
            // A database schedule and a connection of its agent and technology holding the same server, as their pages save them.
            var container = _backEnd.Container;
            var technology = container.Resolve<IScheduleTechnologyService>().GetAll().Single(t => t.InternalName == "PostgreSQL");
            // The agent gets a unique internal name. Its id, taken from the save result, is what
            // both the connector and the schedule reference.
            var agentId = container.Resolve<CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent.IScheduleAgentManagementService>().Save(
                new CalreVik.BLL.Core.Entities.Scheduler.ScheduleAgent(container.Resolve<IEntityTranslationProvider>()) { InternalName = "agent-" + Guid.NewGuid().ToString("N"), Url = "http://localhost", Port = 49062 }).ScheduleAgentId.Value;
            // The connector is shared and given every domain, so it is visible from the schedule's
            // domain, which is the first in order. After Save, connector.Id is read from this same
            // object by the rest of the test.
            var connector = new CalreVik.BLL.Core.Entities.Scheduler.ScheduleConnector(container.Resolve<IDomainService>(), container.Resolve<IScheduleAgentService>(), container.Resolve<IScheduleTechnologyService>())
            {
                ScheduleTechnologyId = technology.Id, AgentId = agentId, Name = "connection " + Guid.NewGuid().ToString("N"), IsShared = true,
                DomainIds = container.Resolve<IDomainService>().GetAllOrdered().Select(d => d.Id.Value).ToList()
            };
            container.Resolve<IScheduleConnectorService>().Save(connector);
            var scheduleId = container.Resolve<ISchedulesManagementService>().Save(new SchedulesEntry
            {
                ScheduleFrequencyId = container.Resolve<IScheduleFrequencyService>().GetByName("Immediate").Id, UserId = container.Resolve<IUserService>().GetByLogin("Admin").Id,
                ScheduleTechnologyId = technology.Id, ScheduleAgentId = agentId, DomainId = container.Resolve<IDomainService>().GetAllOrdered().First().Id,
                Alias = "link-" + Guid.NewGuid().ToString("N"), SelectedDays = new List<DayOfWeek>()
            }).Id.Value;
            // Looks up the Server setting definition of the PostgreSQL category. The same value is
            // then saved once for the connector and once for the schedule, which is what gives the
            // two the same parameters.
            var server = container.Resolve<ISettingDefinitionService>().GetByCategoryAndSettingKey(container.Resolve<ISettingCategoryService>().GetByName("PostgreSQL").Id.Value, "Server").Id.Value;
            var settings = container.Resolve<CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings.IScheduleSettingsManagementService>();
            settings.Save(new CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings.ScheduleSettingsEntry { SettingDefinitionId = server, SettingValue = "reporting-db-host", ConnectorId = connector.Id });
            settings.Save(new CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings.ScheduleSettingsEntry { SettingDefinitionId = server, SettingValue = "reporting-db-host", ScheduleId = scheduleId });
            // Builds a signed-in admin context whose request container also holds the
            // administration URL helper as IUrlHelper, for the view rendered below.
            var httpContext = Views.ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance(Administration.AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            // Unlike NewController, ActivatorUtilities builds the controller from this context's
            // RequestServices, so the action and the later rendering share one request.
            var controller = Microsoft.Extensions.DependencyInjection.ActivatorUtilities.CreateInstance<ScheduleHistoryController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            controller.Url = new NoRouteUrlHelper();
            var view = Assert.IsType<ViewResult>(controller.History(scheduleId));
            var model = Assert.IsType<ScheduleHistoryViewModel>(view.Model);
            Assert.Equal(connector.Id, model.ScheduleBaseInfos.ConnectionIdWithSameParameters);

            var html = await Views.ViewRenderingTests.Render(httpContext, "Import", "ScheduleHistory", view.ViewName, model);

            // Its add button submits a form that posts with the page's token.
            Assert.Contains("onclick=\"$('#link-connection-to-schedule-form').submit(); return false;\"", html);
            // Cuts the rendered HTML from the form's opening tag to its first closing tag, so the
            // method check below applies to this form only. IndexOf returns -1 when a tag is
            // missing, and Substring then throws.
            var form = html.Substring(html.IndexOf("<form id=\"link-connection-to-schedule-form\"", StringComparison.Ordinal));
            form = form.Substring(0, form.IndexOf("</form>", StringComparison.Ordinal));
            Assert.Contains("method=\"post\"", form);
            // The form is posted with the token taken from the rendered page. Afterwards,
            // post.Request.Form carries the scheduleId and connectionId fields that the action is
            // called with next.
            var post = await Views.AdministrationViewsTests.PostWithPageToken(httpContext, form, typeof(ScheduleController).GetMethod(nameof(ScheduleController.LinkConnectionToSchedule)),
                $"scheduleId={scheduleId}&connectionId={connector.Id}");
            // The posted fields are parsed back as longs. The redirect must go to the schedule's
            // history, and the stored schedule must now reference the connector.
            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ScheduleController>().LinkConnectionToSchedule(long.Parse(post.Request.Form["scheduleId"]), long.Parse(post.Request.Form["connectionId"])));
            Assert.Equal(("History", "ScheduleHistory", (object)scheduleId), (redirect.ActionName, redirect.ControllerName, redirect.RouteValues["id"]));
            Assert.Equal(connector.Id, container.Resolve<IScheduleService>().GetById(scheduleId, false, true).ScheduleConnectorId);
        }

        /// <summary>
        /// No schedule has the id long.MaxValue, so the history action must redirect to Home/Index
        /// instead of rendering a page.
        /// </summary>
        [Fact]
        public void An_unknown_schedule_sends_the_history_page_home()
        {
            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ScheduleHistoryController>().History(long.MaxValue));

            Assert.Equal(("Index", "Home"), (redirect.ActionName, redirect.ControllerName));
        }

        [Fact]
        public void The_schedule_list_of_an_unlicensed_technology_redirects_to_the_missing_licence_page()
        {
            // Picks the first Bdd technology that has a menu record with a Menu; the
            // null-conditional skips technologies with no record. Because the Bdd category is
            // unlicensed, that technology's schedule grid must redirect to the missing licence
            // page.
            var menus = _backEnd.Container.Resolve<IScheduleTechnologyMenuService>();
            var technology = _backEnd.Container.Resolve<IScheduleTechnologyService>().GetByCategory("Bdd")
                .First(t => menus.GetByScheduleTechnology(t.Id.Value)?.Menu != null);

            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ScheduleByTechnologyController>()
                .GetSchedule(technology.Id.Value, new DataSourceRequest()));

            Assert.Equal(("MissingModuleLicence", "Licence"), (redirect.ActionName, redirect.ControllerName));
        }

        /// <summary>
        /// Deleting one schedule must answer a single "success" notification naming its alias.
        /// </summary>
        [Fact]
        public void Deleting_schedules_reports_their_aliases_and_leaves_them_out_of_the_technology_list()
        {
            var alias = "delete-" + Guid.NewGuid().ToString("N");
            var scheduleId = NewSchedule(alias);

            var result = Assert.IsType<JsonResult>(NewController<ScheduleByTechnologyController>().DeleteSchedule(new List<long> { scheduleId }));

            var notification = Assert.Single((List<UserNotification>)result.Value);
            Assert.Equal(("success", alias), (notification.Type, notification.NameEntity));
            var schedules = _backEnd.Container.Resolve<IScheduleService>();
            // Passes when the schedule is no longer returned or when it comes back marked as
            // deleted, so both a soft delete and a physical delete count.
            Assert.True(schedules.GetById(scheduleId, true, true)?.IsDeleted ?? true);
        }

        /// <summary>A page of the project, as its script reads the answers.</summary>
        private static string Source(string path)
        {
            // Walks up from the test output folder to the one holding src/CalreVik.Front.UI, then
            // reads the given path relative to it. This is the same walk the run detail test uses.
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "src/CalreVik.Front.UI")))
                root = root.Parent;
            return File.ReadAllText(Path.Combine(root.FullName, path));
        }

        /// <summary>An interface answered by the given function (the agent, a service the request resolves).</summary>
        public class Answering<T> : DispatchProxy
        {
            /// <summary>
            /// Set right after creation in With, because DispatchProxy.Create builds the proxy with
            /// its parameterless constructor and cannot pass the function in.
            /// </summary>
            private Func<MethodInfo, object[], object> _answer;

            /// <summary>
            /// Creates a proxy that implements interface T. The double cast through object reaches
            /// the Answering&lt;T&gt; instance that the proxy also is. DispatchProxy requires this
            /// class to be non-sealed and to have a parameterless constructor.
            /// </summary>
            public static T With(Func<MethodInfo, object[], object> answer)
            {
                var proxy = Create<T, Answering<T>>();
                ((Answering<T>)(object)proxy)._answer = answer;
                return proxy;
            }

            /// <summary>
            /// Every call on the proxy goes to the function with its MethodInfo and arguments, and
            /// the function's result becomes the call's return value. Stubs of async methods
            /// therefore return a Task, and a stub that throws NotSupportedException fails on any
            /// call it does not expect.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) => _answer(method, args);
        }

        /// <summary>
        /// Service provider that answers a type from the given objects first and otherwise from the
        /// request's own provider. The first object that is an instance of the type wins. With an
        /// agent stub and a view engine stub, a request for IConnectivityApiClient gets the agent,
        /// and any unmatched type falls through to the inner provider.
        /// </summary>
        private sealed class RequestServices(IServiceProvider inner, params object[] services) : IServiceProvider
        {
            public object GetService(Type type) => services.FirstOrDefault(type.IsInstanceOfType) ?? inner.GetService(type);
        }

        /// <summary>
        /// The folder "Sales" (Uid "100") is expanded under "Public Folders" in the posted tree.
        /// The stub agent answers DiscoverExtendElements only when its fourth argument is "100".
        /// The answer must report success and return the Sales folder with two children, a
        /// repository marked "Rep" and a document marked "Doc", under the names the page's script
        /// reads.
        /// </summary>
        [Fact]
        public async Task A_folder_expanded_in_the_discovery_answers_what_it_holds_by_the_names_the_tree_script_reads()
        {
            var container = _backEnd.Container;
            var technology = container.Resolve<IScheduleTechnologyService>().GetAll().Single(t => t.InternalName == "SAPBIDocument");
            // The agent's answer for the folder "Sales": a sub-folder and a document.
            var sales = new RepositoryElement { Name = "Sales", Uid = "100" };
            sales.AddElement(new RepositoryElement { Name = "Sales 2024", Uid = "110" });
            sales.AddElement(new DocumentElement { Name = "Orders report", Uid = "501" });
            var agent = Answering<IConnectivityApiClient>.With((method, args) => method.Name == nameof(IConnectivityApiClient.DiscoverExtendElements) && (string)args[3] == "100"
                ? Task.FromResult(new HttpClientDetailedResponse<DiscoverElementsResponse> { IsSuccess = true, ResponseObject = new DiscoverElementsResponse { Elements = { sales } } })
                : throw new NotSupportedException(method.Name));
            var controller = NewController<ScheduleController>();
            // The discovery lists the catalogue's databases with the seeded Bases type's "Technology" field.
            controller.HttpContext.RequestServices = new RequestServices(controller.HttpContext.RequestServices, agent);
            var tree = new DiscoverElementsActionViewModel { Id = "23", InternalName = "Public Folders", TypeElement = "Rep" };
            tree.ChildElement.Add(new DiscoverElementsActionViewModel { Id = "100", InternalName = "Sales", TypeElement = "Rep" });

            var result = await controller.DiscoverExtendElements(new ScheduleImportActionViewModel
            {
                ScheduleTechnologySelected = technology.Id, ScheduleAgentSelected = 1, DiscoverElements = { tree }
            }, "100");

            // The tree's script reads result.success and the folder with its children in result.discoverElements.
            var script = Source("src/CalreVik.Front.UI/Areas/Import/Views/Schedule/_DiscoverElements.cshtml");
            Assert.Contains("if(!result.success)", script);
            Assert.Contains("var parentModel = result.discoverElements;", script);
            // The JSON value is an object whose success and discoverElements properties are read
            // by reflection, using the same names the script reads.
            var answer = Assert.IsType<JsonResult>(result).Value;
            Assert.True((bool)answer.GetType().GetProperty("success").GetValue(answer));
            var folder = Assert.IsType<DiscoverElementsActionViewModel>(answer.GetType().GetProperty("discoverElements").GetValue(answer));
            Assert.Equal("Sales", folder.InternalName);
            Assert.Equal(new[] { ("Sales 2024", "Rep"), ("Orders report", "Doc") }, folder.ChildElement.Select(c => (c.InternalName, c.TypeElement)));
        }

        /// <summary>
        /// The schema "public" under database "sales" is expanded. The stub answers with one table
        /// named "orders" with no schema prefix, and the schema's single child must carry "orders"
        /// as its Value.
        /// </summary>
        [Fact]
        public async Task A_schema_expanded_in_the_discovery_lists_a_table_whose_name_has_no_schema()
        {
            var technology = _backEnd.Container.Resolve<IScheduleTechnologyService>().GetByCategory("Bdd").Single(t => t.InternalName == "PostgreSQL");
            var agent = Answering<IConnectivityApiClient>.With((method, args) => method.Name == nameof(IConnectivityApiClient.DiscoverExtendElements) && (string)args[3] == "public"
                ? Task.FromResult(new HttpClientDetailedResponse<DiscoverElementsResponse> { IsSuccess = true, ResponseObject = new DiscoverElementsResponse { Elements = { new TableElement { Name = "orders", Uid = "orders" } } } })
                : throw new NotSupportedException(method.Name));
            var controller = NewController<ScheduleController>();
            controller.HttpContext.RequestServices = new RequestServices(controller.HttpContext.RequestServices, agent);
            var tree = new DiscoverElementsActionViewModel { Id = "sales", InternalName = "sales", TypeElement = "Rep" };
            tree.ChildElement.Add(new DiscoverElementsActionViewModel { Id = "public", InternalName = "public", TypeElement = "Rep" });

            var result = await controller.DiscoverExtendElements(new ScheduleImportActionViewModel
            {
                ScheduleTechnologySelected = technology.Id, ScheduleAgentSelected = 1, DiscoverElements = { tree }
            }, "public");

            var answer = Assert.IsType<JsonResult>(result).Value;
            var schema = Assert.IsType<DiscoverElementsActionViewModel>(answer.GetType().GetProperty("discoverElements").GetValue(answer));
            Assert.Equal("orders", Assert.Single(schema.ChildElement).Value);
        }

        /// <summary>
        /// The management service stub answers Save with AddError for alias "orders.csv" and throws
        /// on any other call. The notifier stub records the first argument of every call as a
        /// UserNotification and returns null. The import action must raise exactly one "error"
        /// notification naming "orders.csv".
        /// </summary>
        [Fact]
        public void A_new_csv_schedule_whose_save_fails_is_reported_as_an_error()
        {
            var technology = _backEnd.Container.Resolve<IScheduleTechnologyService>().GetByCategory("Csv").First(t => t.JobInternalName == "Csv");
            var schedules = Answering<ISchedulesManagementService>.With((method, args) => method.Name == nameof(ISchedulesManagementService.Save)
                ? new ScheduleManagementResult { ScheduleManagementResultEnum = ScheduleManagementResultEnum.AddError, Alias = "orders.csv" }
                : throw new NotSupportedException(method.Name));
            var notifications = new List<UserNotification>();
            var notifier = Answering<IUserNotificationManager>.With((method, args) => { notifications.Add((UserNotification)args[0]); return null; });
            var controller = NewController<ScheduleController>();
            // Both stubs are placed ahead of the request's own services, so the action resolves
            // them instead of the real ones.
            controller.HttpContext.RequestServices = new RequestServices(controller.HttpContext.RequestServices, schedules, notifier);

            controller.ScheduleImportAction(new ScheduleImportActionViewModel { ScheduleTechnologySelected = technology.Id, PathFileTemp = "orders.csv" }, new ScheduleFiltersImportViewModel());

            var notification = Assert.Single(notifications);
            Assert.Equal(("error", "orders.csv"), (notification.Type, notification.NameEntity));
        }

        /// <summary>
        /// The page by category posts the technology id and category but no technology name, yet
        /// the agent must be asked exactly once, for "PostgreSQL". Each call's third argument is
        /// recorded before the stub decides how to answer, so an extra call or a different name
        /// shows up in asked. The one database answered must land in model.DiscoverElements.
        /// </summary>
        [Fact]
        public async Task The_discovery_of_the_page_by_category_asks_the_agent_for_the_technology_chosen_in_its_list()
        {
            var technology = _backEnd.Container.Resolve<IScheduleTechnologyService>().GetByCategory("Bdd").Single(t => t.InternalName == "PostgreSQL");
            var asked = new List<string>();
            var agent = Answering<IConnectivityApiClient>.With((method, args) =>
            {
                asked.Add((string)args[2]);
                return method.Name == nameof(IConnectivityApiClient.DiscoverElements) && (string)args[2] == "PostgreSQL"
                    ? Task.FromResult(new HttpClientDetailedResponse<DiscoverElementsResponse> { IsSuccess = true, ResponseObject = new DiscoverElementsResponse { Elements = { new DatabaseElement { Name = "sales", Uid = "sales" } } } })
                    : throw new NotSupportedException(method.Name);
            });
            // No view is rendered here: the view engine finds none.
            var views = Answering<ICompositeViewEngine>.With((method, args) => ViewEngineResult.NotFound((string)args[1], Array.Empty<string>()));
            var controller = NewController<ScheduleController>();
            controller.HttpContext.RequestServices = new RequestServices(controller.HttpContext.RequestServices, agent, views);
            // The page by category posts the technology chosen in its list and its category, with no technology name.
            var model = new ScheduleImportActionViewModel { ScheduleTechnologySelected = technology.Id, ScheduleTechnologyCategory = "Bdd", ScheduleAgentSelected = 1 };

            // The Server parameter is passed as the only connection setting for the discovery.
            await controller.DiscoverElements(model, new List<ConnectivityParameters> { new ConnectivityParameters("Server", "localhost") });

            Assert.Equal(new[] { "PostgreSQL" }, asked);
            Assert.Equal("sales", Assert.Single(model.DiscoverElements).InternalName);
        }

        /// <summary>
        /// The tree already holds the "sales" database from a first discovery. Running
        /// DiscoverElements again, with an answer of sales holding table "orders", must leave one
        /// database in the tree with "orders" as its single child. The database is therefore
        /// merged, not added twice.
        /// </summary>
        [Fact]
        public async Task A_flow_table_discovery_run_again_lists_the_new_table_under_the_database_already_in_the_tree()
        {
            var technology = _backEnd.Container.Resolve<IScheduleTechnologyService>().GetAll().Single(t => t.InternalName == "FlowTable");
            var sales = new DatabaseElement { Name = "sales", Uid = "sales" };
            sales.Tables = new List<TableElementBase> { new TableElement { Name = "orders", Uid = "orders" } };
            var agent = Answering<IConnectivityApiClient>.With((method, args) => method.Name == nameof(IConnectivityApiClient.DiscoverElements)
                ? Task.FromResult(new HttpClientDetailedResponse<DiscoverElementsResponse> { IsSuccess = true, ResponseObject = new DiscoverElementsResponse { Elements = { sales } } })
                : throw new NotSupportedException(method.Name));
            var views = Answering<ICompositeViewEngine>.With((method, args) => ViewEngineResult.NotFound((string)args[1], Array.Empty<string>()));
            var controller = NewController<ScheduleController>();
            controller.HttpContext.RequestServices = new RequestServices(controller.HttpContext.RequestServices, agent, views);
            // The tree of the first discovery holds the database, not yet its new table.
            var model = new ScheduleImportActionViewModel { ScheduleTechnologySelected = technology.Id, ScheduleTechnologyCategory = technology.CategoryInternalName, ScheduleAgentSelected = 1 };
            model.DiscoverElements.Add(new DiscoverElementsActionViewModel { Id = "sales", InternalName = "sales" });

            await controller.DiscoverElements(model, new List<ConnectivityParameters> { new ConnectivityParameters("Instance", "localhost") });

            Assert.Equal("orders", Assert.Single(Assert.Single(model.DiscoverElements).ChildElement).InternalName);
        }

        /// <summary>
        /// A run is saved with a follow-up Guid and a temporary web root, and the page's script
        /// must read data.errorMessage and data.file with content, contentType and filename.
        /// Without a log, the action answers the translated "missingResultFile" label. Once
        /// connectivityAgentLogs/&lt;guid&gt;/&lt;guid&gt;.log exists under the web root, it
        /// answers the file's text as content, "application/octet-stream" as the type, and the file
        /// name.
        /// </summary>
        [Fact]
        public void The_run_detail_download_answers_the_run_log_or_its_message_by_the_names_the_page_reads()
        {
            var scheduleId = NewSchedule("download-" + Guid.NewGuid().ToString("N"));
            var userId = _backEnd.Container.Resolve<IUserService>().GetAll().First().Id;
            var followUp = Guid.NewGuid();
            var executionId = _backEnd.Container.Resolve<IScheduleExecutionHistoriesManagementService>()
                .Save(scheduleId, userId, "Ok", followUp, startTime: DateTime.UtcNow.AddMinutes(-1), endTime: DateTime.UtcNow).Value;
            // A fresh temporary folder is used as the web root the controller reads logs from, and
            // it is deleted at the end of the test.
            var webRoot = new Start.AccountControllerTests.WebRoot { WebRootPath = Directory.CreateTempSubdirectory("webroot").FullName };
            var page = Source("src/CalreVik.Front.UI/Areas/Import/Views/ScheduleHistoryDetail/ScheduleHistoryDetail.cshtml");
            foreach (var name in new[] { "data.errorMessage", "var file = data.file;", "file.content", "file.contentType", "file.filename" })
            {
                Assert.Contains(name, page);
            }

            // No log kept for the run: the page shows the message.
            var missing = JObject.FromObject(Assert.IsType<JsonResult>(Administration.AdministrationRequest.NewController<ScheduleHistoryDetailController>(_backEnd, webRoot)
                .DownloadFileResult(executionId)).Value);
            Assert.Equal(_backEnd.Container.Resolve<IUITranslationProvider>().GetLabel("ScheduleHistoryDetail", "missingResultFile"), (string)missing["errorMessage"]);

            // The run's log, where the run's technical logs are kept: the page downloads it.
            var folder = Directory.CreateDirectory(Path.Combine(webRoot.WebRootPath, "connectivityAgentLogs", followUp.ToString())).FullName;
            // The log is named after the follow-up Guid, inside a folder of the same name, where
            // the download action must find it.
            File.WriteAllText(Path.Combine(folder, followUp + ".log"), "run log");
            var file = JObject.FromObject(Assert.IsType<JsonResult>(Administration.AdministrationRequest.NewController<ScheduleHistoryDetailController>(_backEnd, webRoot)
                .DownloadFileResult(executionId)).Value)["file"];
            Assert.Equal(("run log", "application/octet-stream", followUp + ".log"), ((string)file["content"], (string)file["contentType"], (string)file["filename"]));
            Directory.Delete(webRoot.WebRootPath, true);
        }
    }
}
