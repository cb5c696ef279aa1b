using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.UI.Areas.Administration.Models.Users;
using CalreVik.Front.UI.Areas.Technical.Controllers;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Technical
{
    [Collection("BackEnd")]
    public class TelerikControllerTests
    {
        private readonly BackEndFixture _backEnd;

        public TelerikControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void The_users_grid_pages_the_seeded_users()
        {
            var container = _backEnd.Container;
            var httpContext = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(container.BeginLifetimeScope()) };
            var controller = ActivatorUtilities.CreateInstance<TelerikController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };

            var json = Assert.IsType<JsonResult>(controller.UsersList(new DataSourceRequest { Page = 1, PageSize = 1 }));

            var result = Assert.IsType<DataSourceResult>(json.Value);
            var users = container.Resolve<IUserService>().GetAll().ToList();
            Assert.Equal(users.Count, result.Total);
            var row = Assert.Single(result.Data.Cast<UserGridViewModel>());
            Assert.Contains(users, u => u.Login == row.Login && u.Id == row.Id);
        }
    }
}
