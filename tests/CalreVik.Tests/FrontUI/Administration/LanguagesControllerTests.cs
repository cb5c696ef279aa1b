/*
 * Builds the languages controller by hand from services of the shared back-end container and gives
 * it a request whose services come from a new Autofac lifetime scope of that container. It then
 * checks the Kendo grid answer against the language service: one row for each visible language,
 * sorted by label.
 */
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Languages;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.Languages;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    [Collection("BackEnd")]
    public class LanguagesControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public LanguagesControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_languages_grid_lists_the_visible_languages()
        {
            var container = _backEnd.Container;
            var controller = new LanguagesController(container.Resolve<ILanguageService>(),
                container.Resolve<IUITranslationProvider>(), container.Resolve<ILanguageManagementService>(),
                container.Resolve<IUncrossedTableUpdateService>(), container.Resolve<IMetadataTypeService>());
            // Actions that resolve services from the request get them from a child scope of the
            // same container the controller's services came from.
            controller.ControllerContext = new ControllerContext
            {
                HttpContext = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(container.BeginLifetimeScope()) }
            };

            // An empty DataSourceRequest asks for the grid with no sort or filter of its own.
            var json = Assert.IsType<JsonResult>(controller.GetAllLanguagesForGrid(new DataSourceRequest()));

            var rows = Assert.IsType<DataSourceResult>(json.Value).Data.Cast<LanguageGridViewModel>().ToList();
            // Only the row count is compared with GetAllVisible.
            Assert.Equal(container.Resolve<ILanguageService>().GetAllVisible().Count(), rows.Count);
            // Comparing with a stable OrderBy of the same rows proves the grid answers in
            // ascending label order.
            Assert.Equal(rows.OrderBy(r => r.Label).Select(r => r.Label), rows.Select(r => r.Label));
        }
    }
}
