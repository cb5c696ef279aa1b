/*
 * Tests for the user group administration controllers, run in-process on the shared seeded back
 * end. Controllers are built in one of two ways. InRequest gives a controller resolved services, a
 * request whose RequestServices is a new Autofac lifetime scope, and TempData that keeps nothing.
 * SignedIn instead makes the "Admin" login the acting user and builds the controller through
 * AdministrationRequest. Dispose clears that acting user after each test so it does not carry
 * over. Groups saved by SaveGroup stay in the shared database, so tests use their own labels.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
using CalreVik.Front.UI.Areas.Administration.Models.UserInUserGroups;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Administration controllers called in-process on the seeded back end (they sit behind the licence filter).
    /// </summary>
    [Collection("BackEnd")]
    public class UserGroupsControllerTests : System.IDisposable
    {
        private readonly BackEndFixture _backEnd;

        public UserGroupsControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // The controllers resolve their helpers from the request's services, as MVC hands them.
        private T InRequest<T>(T controller) where T : Controller
        {
            // Each controller gets its own child scope, so services registered per lifetime scope
            // are not shared between controllers.
            var scope = _backEnd.Container.BeginLifetimeScope();
            var httpContext = new DefaultHttpContext { RequestServices = new AutofacServiceProvider(scope) };
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            // TempData is backed by NoTempDataStore, so it starts empty and nothing written to it
            // is kept.
            controller.TempData = new TempDataDictionary(httpContext, new NoTempDataStore());
            return controller;
        }

        private UserGroupsController NewUserGroupsController()
        {
            var container = _backEnd.Container;
            // The constructor's three services are resolved from the root container, while other
            // helpers come from the request scope above.
            return InRequest(new UserGroupsController(container.Resolve<IUserGroupService>(),
                container.Resolve<IUserGroupManagementService>(), container.Resolve<IUserGroupRoleManagementService>()));
        }

        private UserGroup SaveGroup(string name)
        {
            var group = new UserGroup();
            // The name and the description are derived from the same label, so each group's
            // description is unique as well.
            group.SetInternalFields(name, name + " description");
            // Update on a group without an id creates it. The new id is copied back so that the
            // in-memory group matches its stored row.
            var result = _backEnd.Container.Resolve<IUserGroupManagementService>().Update(group);
            group.Id = result.UserGroupId;
            return group;
        }

        [Fact]
        public void The_user_groups_grid_lists_the_groups_of_the_database()
        {
            var group = SaveGroup("h3 grid group");

            // A default DataSourceRequest applies no filter or paging, which the count assert
            // below depends on.
            var json = Assert.IsType<JsonResult>(NewUserGroupsController().GetAllUserGroups(new DataSourceRequest()));

            var rows = Assert.IsType<DataSourceResult>(json.Value).Data.Cast<UserGroupsGridViewModel>().ToList();
            Assert.Contains(rows, r => r.Id == group.Id && !r.IsActiveDirectoryGroup);
            // The grid must return every stored group, not a single page of them.
            Assert.Equal(_backEnd.Container.Resolve<IUserGroupService>().GetAllOrdered().Count(), rows.Count);
        }

        [Fact]
        public void Creating_a_user_group_under_a_name_already_taken_returns_the_form_with_the_error()
        {
            SaveGroup("h3 taken group");

            // The name is already taken, so the action returns its form under the
            // "UserGroupsAction" view instead of redirecting.
            var view = Assert.IsType<ViewResult>(NewUserGroupsController().UserGroupCreate(
                new UserGroupsActionViewModel { InternalName = "h3 taken group", InternalDescription = "again" }));

            Assert.Equal("UserGroupsAction", view.ViewName);
            // The duplicate error is stored under the "userGroupExist" key, which the form reads.
            Assert.Contains("userGroupExist", view.ViewData.ModelState.Keys);
        }

        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        // The pop-ins' actions reload the signed-in admin's rights, so they run in the admin's request.
        private T SignedIn<T>() where T : Controller
        {
            // The acting user is set on the shared manager, so it stays Admin for every controller
            // in the test until Dispose runs.
            _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(_backEnd.Container.Resolve<IUserService>().GetByLogin("Admin"));
            return AdministrationRequest.NewController<T>(_backEnd);
        }

        [Fact]
        public void A_user_put_in_a_group_made_on_its_page_owns_the_role_given_to_the_group()
        {
            var container = _backEnd.Container;
            var users = container.Resolve<IUserService>();
            // The user is saved directly through the service and takes the admin's default
            // language.
            var member = new User { Login = "h38 member", Email = "h38@company.example", FirstName = "H", LastName = "Member", AccountEnabled = true, PasswordHash = "-", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId };
            users.Save(member);
            var created = Assert.IsType<RedirectToActionResult>(SignedIn<UserGroupsController>()
                .UserGroupCreate(new UserGroupsActionViewModel { InternalName = "h38 stewards", InternalDescription = "h38" }));
            // The redirect carries the new group's id under "Id".
            var groupId = (long)created.RouteValues["Id"];
            var role = container.Resolve<IRoleService>().GetAllOrdered().First(r => r.InternalName == "Data Steward");
            var domain = container.Resolve<IDomainService>().GetCommonDomain();
            // The role is granted to the group on the common domain. The member later gets it only
            // through membership in the group.
            SignedIn<UserGroupRoleController>().SaveUserGroupRoles(new UserGroupRolesListSaveViewModel
            {
                ListUserGroupRoles = new List<UserGroupRolesSaveViewModel> { new UserGroupRolesSaveViewModel { GroupId = groupId, RoleId = role.Id.Value, DomainId = domain.Id.Value } }
            });

            // The user page's pop-in offers the group to the user (its multi-select reads with the user's id), then saves it.
            var offered = Assert.IsType<List<UserGroupsMultiSelectViewModel>>(Assert.IsType<JsonResult>(SignedIn<UserInUserGroupsController>().GetUserGroups("h38 stew", member.Id)).Value);
            // The multi-select returns group ids as strings, so they are parsed back into longs
            // for the save.
            SignedIn<UserInUserGroupsController>().SaveUserInUserGroups(member.Id.Value, offered.Select(g => long.Parse(g.UserGroupId)).ToList());

            // The owned roles are worked out from the user's groups, so the role given to the
            // group must appear with the same domain.
            var owned = container.Resolve<IUserSecurityService>().GetOwnedRoleAndDomains(member).ToList();
            Assert.Contains(owned, r => r.RoleId == role.Id && r.DomainId == domain.Id);
        }

        [Fact]
        public void A_group_refuses_its_parent_as_a_child()
        {
            var parent = SaveGroup("h67 parent group");
            var child = SaveGroup("h67 child group");
            // Child entries are the group id prefixed with "G", for example "G12". Parent then
            // holds child.
            SignedIn<UserGroupInUserGroupsController>().ActionChild(parent.Id.Value, new List<string> { "G" + child.Id });

            // Adding parent under child would close a loop, so this save must not store it.
            SignedIn<UserGroupInUserGroupsController>().ActionChild(child.Id.Value, new List<string> { "G" + parent.Id });

            // Exist returning null means no link from child to parent was stored.
            Assert.Null(_backEnd.Container.Resolve<IUserGroupInUserGroupService>().Exist(child.Id.Value, parent.Id.Value));
        }

        [Fact]
        public void Deleting_no_user_group_answers_an_info_notification()
        {
            // With an empty id list, the action answers Ok with a list of notifications rather
            // than JSON.
            var ok = Assert.IsType<OkObjectResult>(NewUserGroupsController().UserGroupsDelete(new List<long>(), new DataSourceRequest()));

            var notification = Assert.Single(Assert.IsAssignableFrom<IEnumerable<UserNotification>>(ok.Value));
            Assert.Equal("info", notification.Type);
        }
    }

    // The views' TempData is not under test; the web host keeps it in the session.
    internal sealed class NoTempDataStore : ITempDataProvider
    {
        /// <summary>
        /// Every load starts from an empty dictionary, whatever was saved before.
        /// </summary>
        public IDictionary<string, object> LoadTempData(HttpContext context) => new Dictionary<string, object>();

        /// <summary>
        /// Saved values are discarded.
        /// </summary>
        public void SaveTempData(HttpContext context, IDictionary<string, object> values)
        {
        }
    }
}
