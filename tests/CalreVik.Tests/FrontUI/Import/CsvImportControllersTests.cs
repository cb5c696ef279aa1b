/*
 * Posts the CSV import pages as the Admin user against the shared back end. NewController sets
 * Admin as the explicit acting user and builds a request through AdministrationRequest. It points
 * the static DependencyLocator at that request's lifetime scope, then creates the controller from
 * the request's services. Dispose clears the acting user because the container outlives each test.
 * The tests cover the licence redirect, the association page with and without a file, and an
 * automatic-mapping upload. The upload is checked by polling the schedule settings, because its
 * import finishes on another thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Framework.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.UI.Areas.Import.Controllers;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Xunit;

namespace CalreVik.Tests.FrontUI.Import
{
    /// <summary>
    /// The CSV import pages posted by the signed-in admin, on the seeded back end (behind the licence check of their
    /// pages' opening).
    /// </summary>
    [Collection("BackEnd")]
    public class CsvImportControllersTests : IDisposable
    {
        private readonly BackEndFixture _backEnd;

        public CsvImportControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Resets the acting user that NewController sets, so later tests of the collection don't
        /// run as Admin.
        /// </summary>
        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        // A request of the admin; the import controllers take the CSV mapping engine from the program's container, which
        // holds the front modules as the request's does.
        private T NewController<T>() where T : Controller
        {
            var container = _backEnd.Container;
            // The acting user must be set before the request and controller are built.
            container.Resolve<IActingUserManager>().SetExplicitUser(container.Resolve<IUserService>().GetByLogin("Admin"));
            // The request is always built for ResultsCsvImportController, whatever T is. Only its
            // context, TempData and Url are copied onto the new controller.
            var request = AdministrationRequest.NewController<ResultsCsvImportController>(_backEnd);
            var services = request.HttpContext.RequestServices;
            // Done before the controller is created, so engines taken from the static locator come
            // from this request's scope.
            DependencyLocator.SetContainer((ILifetimeScope)services.GetService(typeof(ILifetimeScope)));
            // Constructor arguments are resolved from the request's services.
            var controller = ActivatorUtilities.CreateInstance<T>(services);
            controller.ControllerContext = request.ControllerContext;
            controller.TempData = request.TempData;
            controller.Url = request.Url;
            return controller;
        }

        [Fact]
        public void The_metadata_import_page_without_its_licence_redirects_to_the_licence_page_outside_the_area_with_its_menu_and_return_address()
        {
            var controller = NewController<MetadataCsvImportController>();
            // The plain string helper makes the return address checkable without any routes.
            controller.Url = new ValuesUrlHelper();

            var redirect = Assert.IsType<RedirectToActionResult>(controller.Import());

            // The empty area leaves the Import area. The return address is ValuesUrlHelper's
            // output for controller Schedule, action CreateScheduleImportByCategory and values
            // category=Csv, area=Import.
            Assert.Equal(("MissingModuleLicence", "Licence", (object)"", (object)"Import_CSV", (object)"Schedule/CreateScheduleImportByCategory?category=Csv&area=Import"),
                (redirect.ActionName, redirect.ControllerName, redirect.RouteValues["area"], redirect.RouteValues["activeMenu"], redirect.RouteValues["returnUrl"]));
            // Ordinal ordering makes the comparison independent of the dictionary's order, and
            // requires exactly these three keys.
            Assert.Equal(new[] { "activeMenu", "area", "returnUrl" }, redirect.RouteValues.Keys.OrderBy(k => k, StringComparer.Ordinal));
        }

        /// <summary>No route is mapped here: a link names its controller, action and route values.</summary>
        private sealed class ValuesUrlHelper : IUrlHelper
        {
            public ActionContext ActionContext { get; } = new ActionContext();
            /// <summary>
            /// Joins the values in dictionary order. For example, {category=Csv, area=Import} on
            /// Schedule/CreateScheduleImportByCategory gives
            /// Schedule/CreateScheduleImportByCategory?category=Csv&amp;area=Import.
            /// </summary>
            public string Action(UrlActionContext link) => $"{link.Controller}/{link.Action}?" + string.Join("&", new RouteValueDictionary(link.Values).Select(v => v.Key + "=" + v.Value));
            public string Content(string contentPath) => contentPath;
            public bool IsLocalUrl(string url) => true;
            public string Link(string routeName, object values) => null;
            public string RouteUrl(UrlRouteContext routeContext) => null;
        }

        [Fact]
        public void The_association_import_page_sent_without_a_file_comes_back_with_the_elements_of_its_default_association()
        {
            var types = _backEnd.Container.Resolve<IMetadataTypeService>();

            // Only the separator is posted: no file, type or association.
            var view = Assert.IsType<ViewResult>(NewController<AssociationCsvImportController>()
                .ReadFiles(new ImportFileViewModel { SeparatorSelected = "Semicolon" }));

            var model = Assert.IsType<ImportFileViewModel>(view.Model);
            // The order counts: the element of Subjects first, then that of Informations.
            Assert.Equal(new[] { types.GetByName("Subjects").Id, types.GetByName("Informations").Id },
                model.AssociationElements.Select(e => e.Element.MetadataTypeId));
        }

        [Fact]
        public void An_association_file_once_read_keeps_the_association_chosen_on_the_page()
        {
            var container = _backEnd.Container;
            var types = container.Resolve<IMetadataTypeService>();
            // First association definition that has an element of type BusinessDomains.
            var chosen = container.Resolve<IAssociationDefinitionService>().GetAll()
                .First(d => d.ElementDefinitions.Any(e => e.MetadataTypeId == types.GetByName("BusinessDomains").Id));
            // UTF-8 preamble, then a header line and one data line, each with two
            // semicolon-separated values.
            var content = new MemoryStream(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("Domain;Subject\nh25 domain;h25 subject\n")).ToArray());

            var view = Assert.IsType<ViewResult>(NewController<AssociationCsvImportController>().ReadFiles(new ImportFileViewModel
            {
                MetadataTypeId = types.GetByName("BusinessDomains").Id,
                AssociationDefinitionId = chosen.Id,
                LanguageId = container.Resolve<ILanguageService>().GetDefaultLanguage().Id,
                SeparatorSelected = "Semicolon",
                ColumnHeader = true,
                File = new FormFile(content, 0, content.Length, "File", "h25-links.csv")
            }));

            var model = Assert.IsType<ImportFileViewModel>(view.Model);
            // The two columns come from the header line, since ColumnHeader is set.
            Assert.Equal(2, model.Columns.Count);
            Assert.Equal(chosen.Id, model.AssociationDefinitionId);
            Assert.Equal(types.GetByName("BusinessDomains").Id, model.MetadataTypeId);
        }

        [Fact]
        public void A_metadata_import_with_automatic_mapping_keeps_its_settings_on_the_schedule_of_the_import()
        {
            var container = _backEnd.Container;
            // The Guid makes the file name unique, so the alias lookup below finds only this
            // import's schedule.
            var fileName = "h25-subjects-" + Guid.NewGuid().ToString("N") + ".csv";
            var content = new MemoryStream(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("Subjects->Name;Subjects->Description\nh25 subject;h25\n")).ToArray());
            var controller = NewController<MetadataCsvImportController>();

            controller.UploadFiles(new ImportFileViewModel
            {
                MetadataTypeId = container.Resolve<IMetadataTypeService>().GetByName("Subjects").Id,
                LanguageId = container.Resolve<ILanguageService>().GetDefaultLanguage().Id,
                SeparatorSelected = "Semicolon",
                ColumnHeader = true,
                AutoMapping = true,
                File = new FormFile(content, 0, content.Length, "File", fileName)
            });

            // The import runs in the background, as the page answers at once.
            var schedules = container.Resolve<IScheduleService>();
            var settings = container.Resolve<IScheduleSettingService>();
            var keys = Enumerable.Empty<string>();
            // Polls every 200 ms, up to 100 times (about 20 seconds), until MappingColumn shows up
            // among the schedule's setting keys.
            for (var i = 0; i < 100 && !keys.Contains("MappingColumn"); i++)
            {
                Thread.Sleep(200);
                try
                {
                    // The cache is cleared so that a schedule saved by the import's thread is read
                    // fresh.
                    schedules.ClearCache();
                    var schedule = schedules.GetByAlias(fileName).FirstOrDefault();
                    // Until the schedule exists, keys keeps its previous value.
                    keys = schedule == null ? keys : settings.GetBySchedule(schedule.Id.Value).Select(s => s.SettingKey).ToList();
                }
                catch (InvalidOperationException)
                {
                    // The import's thread fills the same cache meanwhile: read again.
                }
            }
            // If the loop ran out of time, keys lacks MappingColumn and the second assertion
            // fails.
            Assert.Contains("AutoMappingColumn", keys);
            Assert.Contains("MappingColumn", keys);
        }
    }
}
