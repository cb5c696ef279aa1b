/*
 * Calls the import controllers in-process. NewController opens a child lifetime scope of the back
 * end with the front modules added. That scope holds an HttpContextAccessor bound to a fresh
 * DefaultHttpContext and a web host environment. The scope is wrapped as the context's request
 * services, and the controller is created from them. The tests check the CSV results grid, the
 * frequency list and the execution status list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Front.UI.Areas.Import.Controllers;
using CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Import
{
    /// <summary>
    /// Import controllers called in-process on the seeded back end (they sit behind the licence filter).
    /// </summary>
    [Collection("BackEnd")]
    public class ImportControllersTests
    {
        private readonly BackEndFixture _backEnd;

        public ImportControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // MVC creates the controller from the request's services and hands it the request; the web host adds the
        // front modules (UIRegistrationsModule) to the back end's.
        private T NewController<T>() where T : Controller
        {
            var httpContext = new DefaultHttpContext();
            // Each controller gets its own child scope, so the added registrations never reach the
            // shared container.
            var scope = _backEnd.Container.BeginLifetimeScope(builder =>
            {
                builder.RegisterModule<GlobalBLLFrontModule>();
                builder.RegisterModule<WebResourcesModule>();
                builder.RegisterModule<WebAuthenticationModule>();
                builder.RegisterInstance(new HttpContextAccessor { HttpContext = httpContext }).As<IHttpContextAccessor>();
                // The host's environment (web root of the uploaded files).
                builder.RegisterInstance(Microsoft.AspNetCore.Builder.WebApplication.CreateBuilder().Environment)
                    .As<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>();
            });
            var services = new AutofacServiceProvider(scope);
            // Request services must be set so code that reads them from the context gets this same
            // scope.
            httpContext.RequestServices = services;
            var controller = ActivatorUtilities.CreateInstance<T>(services);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            return controller;
        }

        [Fact]
        public void The_csv_results_grid_lists_each_execution_of_a_manual_csv_import_schedule()
        {
            var container = _backEnd.Container;
            // The technology whose job internal name is Csv, within the Csv category.
            var technology = container.Resolve<IScheduleTechnologyService>().GetByCategory("Csv").First(t => t.JobInternalName == "Csv");
            var user = container.Resolve<IUserService>().GetAll().First();
            var domain = container.Resolve<IDomainService>().GetAllOrdered().First();
            // The unique alias lets the grid's row for this schedule be picked out among rows left
            // by other tests.
            var alias = "results-" + Guid.NewGuid().ToString("N");
            // As ImportController saves the schedule of a manual import, then its execution row.
            var scheduleId = container.Resolve<ISchedulesManagementService>().Save(new SchedulesEntry
            {
                ScheduleFrequencyId = container.Resolve<IScheduleFrequencyService>().GetByName("Immediate").Id,
                UserId = user.Id,
                ScheduleTechnologyId = technology.Id,
                DomainId = domain.Id,
                Alias = alias,
                SelectedDays = new List<DayOfWeek>()
            }).Id;
            // One Ok execution that started a minute before it ended.
            container.Resolve<IScheduleExecutionHistoriesManagementService>()
                .Save(scheduleId, user.Id, "Ok", startTime: DateTime.UtcNow.AddMinutes(-1), endTime: DateTime.UtcNow);

            var result = Assert.IsType<JsonResult>(NewController<ResultsCsvImportController>().GetResults(new DataSourceRequest()));

            // The filter on the alias keeps only this schedule's rows; one execution means exactly
            // one row.
            var rows = ((DataSourceResult)result.Value).Data.Cast<ResultsCsvManualGridViewModel>().Where(r => r.Alias == alias).ToList();
            var row = Assert.Single(rows);
            // UserName is the first and last name of the schedule's user, joined by a space.
            Assert.Equal(user.FirstName + " " + user.LastName, row.UserName);
        }

        [Fact]
        public void The_recurrence_list_leaves_out_the_frequencies_the_page_excludes_and_carries_their_ids()
        {
            var frequencies = _backEnd.Container.Resolve<IScheduleFrequencyService>().GetAll().ToList();
            // The internal name of the first frequency is the one the page excludes.
            var excluded = frequencies.First().InternalName;

            var result = Assert.IsType<JsonResult>(NewController<ScheduleFrequenciesController>()
                .GetSchedulesFrequenciesValueWithIdLabel(new List<string> { excluded }));

            var items = Assert.IsType<List<SelectListItem>>(result.Value);
            // Values are the frequency ids as strings, in the service's order, without the
            // excluded one.
            Assert.Equal(frequencies.Where(f => f.InternalName != excluded).Select(f => f.Id.Value.ToString()), items.Select(i => i.Value));
        }

        [Fact]
        public void The_execution_status_list_sends_the_internal_names_back_as_values()
        {
            var result = Assert.IsType<JsonResult>(NewController<ScheduleExecutionStatusController>().GetSchedulesExecutionStatus());

            var items = Assert.IsType<List<SelectListItem>>(result.Value);
            // The value sent is the internal name InError, not a translated label.
            Assert.Contains(items, i => i.Value == "InError");
        }
    }
}
