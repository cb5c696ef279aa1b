using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Criteria;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.UI.Areas.AdvancedModule.Controllers;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.AdvancedModule
{
    /// <summary>
    /// The advanced module's grid of a metadata type (the page every type's menu entry opens), as the signed-in admin.
    /// </summary>
    [Collection("BackEnd")]
    public class MetadataGridControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public MetadataGridControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_grid_rows_of_a_type_are_its_instances_of_the_active_domain()
        {
            var container = _backEnd.Container;
            var informationType = container.Resolve<IMetadataTypeService>().GetByName("Informations");
            var controller = AdministrationRequest.NewController<MetadataGridController>(_backEnd);
            var activeDomainId = ((INavigationContextManager)controller.HttpContext.RequestServices.GetService(typeof(INavigationContextManager))).ActiveDomain.Id.Value;

            var json = Assert.IsType<JsonResult>(controller.GetMetadataInstancesListServer(informationType.Id.Value, null, new FilterDTO { Take = 1000 }));

            var rows = ((IEnumerable<MetadataInstanceListGridServerViewModel>)json.Value.GetType().GetProperty("Results").GetValue(json.Value)).ToList();
            var instanceIds = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(informationType.Id.Value)
                .Where(m => !m.IsDeleted && m.GetDomainId() == activeDomainId).Select(m => m.Id).ToList();
            Assert.NotEmpty(rows);
            Assert.All(rows, r => Assert.Contains(r.Id, instanceIds));
        }
    }
}
