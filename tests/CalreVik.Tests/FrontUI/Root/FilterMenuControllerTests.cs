/*
 * Renders the selected-filter elements of FilterMenuController from the shared seeded back end.
 * NewController builds the controller with new rather than through the container. It gives the
 * controller an HttpContext whose services come from a plain child scope, and temp data on a store
 * that keeps nothing. Each test then reads the model of the partial view returned.
 */
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Search;
using CalreVik.Front.UI.Controllers;
using CalreVik.Front.UI.Models.Search.FullText;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Xunit;

namespace CalreVik.Tests.FrontUI.Root
{
    [Collection("BackEnd")]
    public class FilterMenuControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public FilterMenuControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        private FilterMenuController NewController(IContainer container)
        {
            // Only a plain child scope, without the front modules that the other controller tests
            // register.
            var httpContext = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(container.BeginLifetimeScope()) };
            return new FilterMenuController
            {
                ControllerContext = new ControllerContext { HttpContext = httpContext },
                TempData = new TempDataDictionary(httpContext, new Administration.NoTempDataStore()),
            };
        }

        [Fact]
        public void A_selected_metadata_type_filter_shows_the_type_label()
        {
            var container = _backEnd.Container;
            var metadataType = container.Resolve<IMetadataTypeService>().GetAllVisible().First();

            // The type's id is passed as the chosen value. The model must carry the type's label
            // and an id of the form "MetadataType_" plus that id.
            var result = Assert.IsType<PartialViewResult>(NewController(container).GetSelectedFilterMenuElement(metadataType.Id, FilterMenuElementEnum.MetadataType));

            var model = Assert.IsType<FullTextSearchFilterViewModel>(result.Model);
            Assert.Equal(metadataType.GetLabel(), model.FilterName);
            Assert.Equal("MetadataType_" + metadataType.Id, model.FilterIdByType);
        }

        [Fact]
        public void A_ranking_filter_without_choice_shows_the_undefined_choice_label()
        {
            var container = _backEnd.Container;

            // With value 0 for a ranking filter, the model must show the translated
            // undefinedFilterChoice label of MetadataSearch.
            var result = Assert.IsType<PartialViewResult>(NewController(container).GetSelectedFilterMenuElement(0, FilterMenuElementEnum.Ranking));

            var model = Assert.IsType<FullTextSearchFilterViewModel>(result.Model);
            Assert.Equal(container.Resolve<IUITranslationProvider>().GetLabel("MetadataSearch", "undefinedFilterChoice"), model.FilterName);
        }
    }
}
