/*
 * Calls the Telerik controller's users grid actions directly on the shared back end, through a new
 * container scope for each controller. The paging test compares one page of rows with every user
 * in the database; the editing test saves a user of its own, edits it through the grid and reads
 * the change back.
 */
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Entities.Users;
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

        /// <summary>
        /// Each controller gets a new lifetime scope of the fixture's container as its request
        /// services, and its constructor is resolved from that scope.
        /// </summary>
        private TelerikController NewController()
        {
            var httpContext = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(_backEnd.Container.BeginLifetimeScope()) };
            var controller = ActivatorUtilities.CreateInstance<TelerikController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            return controller;
        }

        [Fact]
        public void The_users_grid_pages_the_seeded_users()
        {
            var container = _backEnd.Container;
            // Page 1 with a page size of 1 returns one row, while Total still counts every user.
            var json = Assert.IsType<JsonResult>(NewController().UsersList(new DataSourceRequest { Page = 1, PageSize = 1 }));

            var result = Assert.IsType<DataSourceResult>(json.Value);
            var users = container.Resolve<IUserService>().GetAll().ToList();
            // Other classes of the collection may add users, but not while this test runs, so the
            // count stays equal to the grid's total.
            Assert.Equal(users.Count, result.Total);
            var row = Assert.Single(result.Data.Cast<UserGridViewModel>());
            Assert.Contains(users, u => u.Login == row.Login && u.Id == row.Id);
        }

        [Fact]
        public void A_row_edited_in_the_users_grid_is_saved()
        {
            var users = _backEnd.Container.Resolve<IUserService>();
            // Eight hex digits of a new Guid make the login unique, because the shared database
            // keeps users from earlier tests and runs.
            var login = "grid" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            var user = new User { Login = login, Email = login + "@company.example", LastName = "Grid", FirstName = "Ann", PasswordHash = "-", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId };
            users.Save(user);

            // Only the first name differs from the saved user, so the read below shows whether the
            // grid's row was saved.
            NewController().UpdateUser(new DataSourceRequest(), new UserGridViewModel(null, null) { Id = user.Id.Value, Login = login, Email = user.Email, LastName = "Grid", FirstName = "Anna" });

            Assert.Equal("Anna", users.GetById(user.Id.Value).FirstName);
        }
    }
}
