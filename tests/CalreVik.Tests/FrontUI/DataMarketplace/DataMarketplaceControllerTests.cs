using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.UI.Areas.DataMarketplace.Controllers;
using CalreVik.Front.UI.Areas.DataMarketplace.Models;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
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
    }
}
