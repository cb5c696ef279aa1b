/*
 * Exercises the data marketplace pages as the seeded admin on the shared back end. The main test
 * marks the Dashboard type for the marketplace and for AI search through its administration page
 * and creates an item of that type on its create page. It then expects the marketplace's type
 * filter and its word search to return that item. Every step uses a fresh controller from a local
 * helper, which points the global DependencyLocator at the request's scope and sets the
 * marketplace domains to the active one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Search;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.AdvancedModule.Controllers;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.DataMarketplace.Controllers;
using CalreVik.Front.UI.Areas.DataMarketplace.Models;
using CalreVik.Front.UI.Controllers.DataMarketplaceSearch;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using CalreVik.Tests.FrontUI.Views;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.DataMarketplace
{
    [Collection("BackEnd")]
    public class DataMarketplaceControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public DataMarketplaceControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_marketplace_page_tells_whether_a_type_is_offered_and_readable()
        {
            // Computed from the service first, so the page's flags can be checked against whether
            // any type is offered at all.
            var offered = _backEnd.Container.Resolve<IMetadataTypeService>().GetAllForMarketplace().Any();
            var controller = AdministrationRequest.NewController<DataMarketplaceController>(_backEnd);

            var result = Assert.IsType<ViewResult>(controller.Index());

            var model = Assert.IsType<MarketplaceViewModel>(result.Model);
            Assert.Equal(!offered, model.NoMetadataTypeForMarketplace);
            Assert.True(model.IsMarketplaceSearchBar);
            Assert.Equal("DataMarketplace", model.ActiveMenuPath);
            // Nothing offered means nothing readable.
            Assert.True(offered || model.NoRightsOnMetadataTypeForMarketplace);
        }

        [Fact]
        public void A_type_marked_on_its_page_keeps_its_marks_and_the_marketplace_lists_and_finds_its_items()
        {
            var typeId = _backEnd.Container.Resolve<IMetadataTypeService>().GetByName("Dashboard").Id.Value;
            // Builds every controller of the test the same way, and is called anew for each
            // request, so no controller is reused after a post.
            T NewController<T>() where T : Controller
            {
                var controller = SearchResultViewsTests.NewController<T>(_backEnd, out var httpContext, out var navigation);
                // As the program: the view models resolve their services from the request's container; the marketplace's
                // domains are the active one.
                DependencyLocator.SetContainer(((AutofacServiceProvider)httpContext.RequestServices).LifetimeScope);
                // Only the active domain's id is set, so the listing and the search below look in
                // that single domain.
                navigation.ActiveDomainsForMarketplace = new List<long> { navigation.ActiveDomain.Id.Value };
                return controller;
            }

            // The type's Administration page, saved with both marks, opens with them.
            var page = (MetadataStructureViewModel)Assert.IsType<ViewResult>(NewController<MetadataStructureController>().MetadataDetails(typeId, null)).Model;
            page.MetadataType.UsedForDataMarketplace = true;
            page.MetadataType.UsedForAiSearch = true;
            // A successful save answers with a redirect. Reopening the page afterwards shows that
            // both flags were stored, not just kept on the posted model.
            Assert.IsType<RedirectToActionResult>(NewController<MetadataStructureController>().MetadataDetails(page));
            var saved = (MetadataStructureViewModel)Assert.IsType<ViewResult>(NewController<MetadataStructureController>().MetadataDetails(typeId, null)).Model;
            Assert.True(saved.MetadataType.UsedForDataMarketplace);
            Assert.True(saved.MetadataType.UsedForAiSearch);

            // An item of the type, made on its create page (whose fields hold the marketplace's tool link, a Url).
            var word = "h36" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var item = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceCreate(typeId)).Model;
            // Single throws unless exactly one field, across all categories, has the internal name
            // Name.
            item.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Single(f => f.Field.InternalName == "Name").FieldValue.StringValue = "Billing " + word;
            var created = Assert.IsType<JsonResult>(NewController<MetadataController>().MetadataInstanceAction(item)).Value;
            // Only the last notification is checked for success.
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(created, "Notifications").Last().Type);

            // The marketplace's filter of the type lists it, and its search finds it by a word.
            var listed = Assert.IsType<ElementResultViewModel>(Assert.IsType<PartialViewResult>(
                NewController<DataMarketplaceSearchController>().GetMetadataForFilter(typeId, FilterMenuElementEnum.MetadataType, "DataMarketplace", null)).Model);
            // item.Id is read after the post, so the test relies on the action writing the new
            // item's id into the model it received.
            Assert.Contains(listed.MetadataInstances, r => r.MetadataId == item.Id);
            var found = Assert.IsType<ElementResultViewModel>(Assert.IsType<PartialViewResult>(
                NewController<DataMarketplaceSearchController>().MetadataSearchResults(word, false)).Model);
            Assert.Contains(found.MetadataInstances, r => r.MetadataId == item.Id);
        }

        [Fact]
        public void The_page_filtered_on_a_type_names_the_type()
        {
            var type = _backEnd.Container.Resolve<IMetadataTypeService>().GetByName("Dashboard");
            var controller = SearchResultViewsTests.NewController<DataMarketplaceSearchController>(_backEnd, out _, out _);

            var model = Assert.IsType<ElementResultViewModel>(Assert.IsType<ViewResult>(
                controller.GetFilteredDataMarketplace(type.Id, FilterMenuElementEnum.MetadataType)).Model);

            // The filter label must end with the type's label after " : ".
            Assert.EndsWith(" : " + type.GetLabel(), model.FilterLabel);
        }
    }
}
