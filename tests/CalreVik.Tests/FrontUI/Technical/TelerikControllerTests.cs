/*
 * Tests TelerikController's grid actions, VegaGraphController's graph answer and the feature check
 * on TelerikController, all against the shared back-end fixture. The grid tests create a
 * controller in a fresh Autofac lifetime scope. They compare its JSON answer with the user
 * service's own data, and the save test creates a user, edits it through the grid action and reads
 * it back. The authorization test builds a navigation context from a user's roles in one domain
 * and runs the filter that the controller's FeatureRequirementAttribute creates. It expects no
 * result for Admin and a ForbidResult for a user whose roles lack the Security_Users feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Administration.Models.Users;
using CalreVik.Front.UI.Areas.Technical.Controllers;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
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

        private TelerikController NewController()
        {
            // Each call opens a new lifetime scope of the fixture's container, so scoped services
            // aren't shared between the controllers the tests create.
            var httpContext = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(_backEnd.Container.BeginLifetimeScope()) };
            var controller = ActivatorUtilities.CreateInstance<TelerikController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            return controller;
        }

        [Fact]
        public void The_users_grid_pages_the_seeded_users()
        {
            var container = _backEnd.Container;
            // Asks for page 1 with a page size of 1. Total must still count every user, while Data
            // holds a single row.
            var json = Assert.IsType<JsonResult>(NewController().UsersList(new DataSourceRequest { Page = 1, PageSize = 1 }));

            var result = Assert.IsType<DataSourceResult>(json.Value);
            var users = container.Resolve<IUserService>().GetAll().ToList();
            Assert.Equal(users.Count, result.Total);
            var row = Assert.Single(result.Data.Cast<UserGridViewModel>());
            // The request sets no sort, so the one row is matched against any user by both login
            // and id rather than against a particular user.
            Assert.Contains(users, u => u.Login == row.Login && u.Id == row.Id);
        }

        [Fact]
        public void A_row_edited_in_the_users_grid_is_saved()
        {
            var users = _backEnd.Container.Resolve<IUserService>();
            // Eight hex digits of a new Guid make the login unique across runs on the shared
            // database.
            var login = "grid" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            // The new user borrows Admin's default language id so that it points at an existing
            // language.
            var user = new User { Login = login, Email = login + "@company.example", LastName = "Grid", FirstName = "Ann", PasswordHash = "-", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId };
            users.Save(user);

            // Only the first name differs from the saved user: "Ann" becomes "Anna", while the id,
            // login, email and last name repeat the stored values.
            NewController().UpdateUser(new DataSourceRequest(), new UserGridViewModel(null, null) { Id = user.Id.Value, Login = login, Email = user.Email, LastName = "Grid", FirstName = "Anna" });

            Assert.Equal("Anna", users.GetById(user.Id.Value).FirstName);
        }

        [Fact]
        public void The_vega_graph_structure_is_answered_as_a_specification_object()
        {
            var controller = ActivatorUtilities.CreateInstance<VegaGraphController>(new AutofacServiceProvider(_backEnd.Container.BeginLifetimeScope()));

            // The answer's value is serialized and parsed back, so its JSON shape is checked
            // whatever CLR type the action returns.
            var answer = Newtonsoft.Json.Linq.JToken.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(controller.GraphStructure().Value));

            Assert.Equal(Newtonsoft.Json.Linq.JTokenType.Object, answer.Type);
            // The answer must be a JSON object with a $schema member, as a Vega specification
            // carries.
            Assert.NotNull(answer["$schema"]);
        }

        // The check the controller's attributes put before its actions, for the user signed in with the roles he holds in one domain.
        private IActionResult Authorize(User user)
        {
            var container = _backEnd.Container;
            var owned = container.Resolve<IUserSecurityService>().GetOwnedRoleAndDomains(user).ToList();
            // Only the roles held in the first domain returned are kept, so the user is checked as
            // if signed into that one domain. The user must own at least one role-domain pair, or
            // First throws.
            var roleIds = owned.Where(rd => rd.DomainId == owned.First().DomainId).Select(rd => rd.RoleId.Value).ToList();
            var navigation = new SimpleNavigationContextManager();
            // The same role ids fill both role lists that Set takes, the two other id lists stay
            // empty and the time zone is UTC.
            navigation.Set(user, container.Resolve<ILanguageService>().GetById(user.DefaultLanguageId.Value), container.Resolve<IDomainService>().GetById(owned.First().DomainId.Value),
                roleIds, roleIds, new List<long>(), new List<long>(), TimeZoneInfo.Utc.Id, null, null);
            // Only the HttpContext of a controller built by the personal-space tests' helper is
            // used, built from the container and this navigation context.
            var httpContext = PersonalSpace.PersonalSpaceControllersTests.NewController<TelerikController>(container, navigation).HttpContext;
            // Signed in, as the authentication cookie makes the request.
            httpContext.User = new System.Security.Claims.ClaimsPrincipal(new System.Security.Claims.ClaimsIdentity("Cookies"));
            // The requirement is read from the controller class itself. If the attribute is
            // removed, the test fails here before any check runs.
            var feature = typeof(TelerikController).GetCustomAttribute<FeatureRequirementAttribute>();
            Assert.NotNull(feature);
            var check = (IAuthorizationFilter)feature.CreateInstance(httpContext.RequestServices);
            // A bare action context holding only this filter. The filter's decision is read from
            // Result, which stays null when the request may go on.
            var context = new AuthorizationFilterContext(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()), new List<IFilterMetadata> { check });
            check.OnAuthorization(context);
            return context.Result;
        }

        [Fact]
        public void The_users_grid_is_open_to_a_user_whose_roles_manage_users_and_forbidden_to_one_whose_roles_do_not()
        {
            var container = _backEnd.Container;
            var security = container.Resolve<IUserSecurityService>();
            var usersFeatureId = container.Resolve<IApplicationFeatureService>().GetByInternalName("Security_Users").Id;
            var roleFeatures = container.Resolve<IRoleRightFeatureService>();
            // Picks the first user who owns at least one role and none of whose roles grants the
            // Security_Users feature. The seed must hold such a user, or First throws.
            var plainUser = container.Resolve<IUserService>().GetAll().ToList().First(u => security.GetOwnedRoleAndDomains(u).Any()
                && security.GetOwnedRoleAndDomains(u).All(rd => roleFeatures.GetForRoleId(rd.RoleId.Value).All(f => f.ApplicationFeatureId != usersFeatureId)));

            // Null means the filter set no result, so Admin reaches the actions. The other user is
            // turned away with a ForbidResult.
            Assert.Null(Authorize(container.Resolve<IUserService>().GetByLogin("Admin")));
            Assert.IsType<ForbidResult>(Authorize(plainUser));
        }
    }
}
