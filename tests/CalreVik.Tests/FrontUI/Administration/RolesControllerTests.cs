/*
 * Calls the role administration controller in-process on the shared seeded back end: saving rights
 * from the role form, refusing a taken name, bulk deletion and its notifications, the admin's
 * selected roles, the usage pop-in for workflow transitions, and groups that lose their only role.
 * Roles are saved through the IRoleManagementService of a controller's request services so their
 * events reach the signed-in admin's session. One test sets the admin as explicit acting user;
 * Dispose clears it for the next tests of the collection.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Security.DomainManagement;
using CalreVik.BLL.Services.Security.RoleManagement;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Administration.Controllers.Workflows;
using CalreVik.Front.UI.Areas.Administration.Models.Domains;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using CalreVik.Front.UI.Areas.Administration.Models.Roles;
using CalreVik.Front.UI.Areas.Common.Models.Security;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Role administration called in-process on the seeded back end by the signed-in admin (behind the licence filter).
    /// </summary>
    [Collection("BackEnd")]
    public class RolesControllerTests : System.IDisposable
    {
        private readonly BackEndFixture _backEnd;

        public RolesControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        /// <summary>
        /// Each call builds a new controller with the url helper AdministrationRequest supplies.
        /// </summary>
        private RolesController NewRolesController() =>
            AdministrationRequest.NewController<RolesController>(_backEnd, AdministrationRequest.UrlHelper());

        // Saved in a request of the admin, as the role events reach the signed-in user's session.
        private long SaveRole(string name) =>
            ((IRoleManagementService)NewRolesController().HttpContext.RequestServices.GetService(typeof(IRoleManagementService)))
            .Update(new RoleActionViewModel { InternalName = name, InternalDescription = name }).RoleId;

        [Fact]
        public void A_right_checked_on_the_role_form_is_saved_and_shown_checked_on_the_role_details()
        {
            var roleId = SaveRole("h25 rights role");
            // RoleDetails takes an int, so the long id is narrowed; the details page's model is
            // the same form the role is edited with.
            var form = (RoleActionViewModel)Assert.IsType<ViewResult>(NewRolesController().RoleDetails((int)roleId)).Model;
            // The first licensed feature not yet granted to the new role; First throws if every
            // licensed feature is already checked.
            var feature = form.ApplicationFeatureAdministrationCategories.ApplicationFeatureCategories
                .SelectMany(c => c.ApplicationFeatures).First(f => f.HaveLicencing && !f.Checked);
            feature.Checked = true;

            // Posting the form with the checked feature saves it and redirects to the role's
            // details.
            var redirect = Assert.IsType<RedirectToActionResult>(NewRolesController().RoleAction(form));

            Assert.Equal("RoleDetails", redirect.ActionName);
            Assert.NotNull(_backEnd.Container.Resolve<IRoleRightFeatureService>().GetByRoleAndApplicationFeature(roleId, feature.Id));
            var details = Assert.IsType<ViewResult>(NewRolesController().RoleDetails((int)roleId));
            // The details page renders the RoleAction view, so the saved right must come back
            // checked in the same form.
            Assert.Equal("RoleAction", details.ViewName);
            Assert.Contains(((RoleActionViewModel)details.Model).ApplicationFeatureAdministrationCategories.ApplicationFeatureCategories
                .SelectMany(c => c.ApplicationFeatures), f => f.Id == feature.Id && f.Checked);
        }

        [Fact]
        public void Saving_a_role_under_the_name_of_another_returns_the_form_with_the_error()
        {
            SaveRole("h25 taken role");

            // A form with only the taken name, no description, is answered with the same view and
            // a model error under "roleExist".
            var view = Assert.IsType<ViewResult>(NewRolesController().RoleAction(new RoleActionViewModel { InternalName = "h25 taken role" }));

            Assert.Equal("RoleAction", view.ViewName);
            Assert.Contains("roleExist", view.ViewData.ModelState.Keys);
        }

        [Fact]
        public void Deleting_roles_reports_the_removed_ones_and_the_protected_ones_apart()
        {
            var container = _backEnd.Container;
            var removable = SaveRole("h25 removable role");
            var controller = NewRolesController();
            // A role of the admin's own selection would also rebuild the admin's navigation context.
            var selected = ((INavigationContextManager)controller.HttpContext.RequestServices.GetService(typeof(INavigationContextManager))).SelectedRoleIds.ToList();
            // Picks a seeded role that cannot be deleted and is not among the admin's selected
            // roles; First throws if no such role exists.
            var protectedRole = container.Resolve<IRoleService>().GetAll().First(r => !r.UserDeletable && !selected.Contains(r.Id.Value));

            // Both roles go in one bulk delete, so one answer carries a success and an error
            // notification.
            var ok = Assert.IsType<OkObjectResult>(controller.RolesDelete(new List<long> { removable, protectedRole.Id.Value }));

            // The answer is an anonymous object whose list sits under the property
            // "notifications".
            var notifications = (List<UserNotification>)ok.Value.GetType().GetProperty("notifications").GetValue(ok.Value);
            Assert.Contains(notifications, n => n.Type == "success" && n.NameEntity == "h25 removable role"
                && n.Message == RoleManageResultEnum.DeleteSuccessMultiple.GetDescription());
            Assert.Contains(notifications, n => n.Type == "error" && n.NameEntity == protectedRole.GetLabel()
                && n.Message == RoleManageResultEnum.DeleteErrorNonDeletable.GetDescription());
            // Either no role comes back or a role marked deleted; the ?? true lets a null result
            // pass.
            Assert.True(container.Resolve<IRoleService>().GetById(removable, true, true)?.IsDeleted ?? true);
        }

        [Fact]
        public void A_selected_role_refused_in_a_bulk_delete_stays_selected()
        {
            var container = _backEnd.Container;
            var roles = container.Resolve<IRoleService>();
            var reviewer = SaveRole("Reviewer role");
            // The admin is given the new role in the common domain so it can sit in the admin's
            // role selection next to Administrator.
            container.Resolve<IUserRoleService>().SaveList(new List<UserRole> { new UserRole(roles, container.Resolve<IDomainService>())
            {
                RoleId = reviewer, UserId = container.Resolve<IUserService>().GetByLogin("Admin").Id, DomainId = container.Resolve<IDomainService>().GetCommonDomain().Id
            } });
            var controller = NewRolesController();
            var navigation = (INavigationContextManager)controller.HttpContext.RequestServices.GetService(typeof(INavigationContextManager));
            var administrator = roles.GetByName("Administrator").Id.Value;
            navigation.SelectedRoleIds = new List<long> { administrator, reviewer };

            // The Administrator role is refused in this delete; the test name says a refused role
            // stays selected.
            controller.RolesDelete(new List<long> { administrator });

            // The selection is copied before the new role is removed by a second controller, so
            // the assertion sees only the outcome of the refused delete.
            var selected = navigation.SelectedRoleIds.ToList();
            NewRolesController().RolesDelete(new List<long> { reviewer });
            // Order matters: the selection must still list Administrator then the reviewer role,
            // as it was set.
            Assert.Equal(new[] { administrator, reviewer }, selected);
        }

        [Fact]
        public void A_role_given_to_a_workflow_transition_lists_that_workflow_in_its_usage_popin()
        {
            // The workflow's records take the acting user, whom the web app reads from the request.
            _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(_backEnd.Container.Resolve<IUserService>().GetByLogin("Admin"));
            var roleId = SaveRole("c22 transition role");
            var saved = Assert.IsType<RedirectToActionResult>(AdministrationRequest.NewController<WorkflowsController>(_backEnd)
                .WorkflowAction(new WorkflowActionViewModel { InternalName = "c22 workflow", InternalDescription = "c22", Enabled = true }));
            // The saved workflow's id comes back in the redirect's route values under "Id".
            var workflowId = (long)saved.RouteValues["Id"];
            // The new workflow's states must hold a final and a start state, or First throws
            // below.
            var states = _backEnd.Container.Resolve<IStateService>().GetByWorkflowId(workflowId).ToList();
            // The transition goes from the first final state to the first start state; StatesJson
            // and RolesIdJson are JSON arrays of ids, such as "[42]" for one role.
            AdministrationRequest.NewController<TransitionController>(_backEnd).TransitionAction(new TransitionActionViewModel
            {
                WorkflowId = workflowId, Label = "c22 transition", StatesJson = $"[{states.First(s => s.IsFinal).Id}]",
                ArrivalStateId = states.First(s => s.IsStart).Id, RolesIdJson = $"[{roleId}]"
            });

            // The pop-in's links are made by a url helper that has routes (none here).
            var routeData = new Microsoft.AspNetCore.Routing.RouteData();
            routeData.Routers.Add(new Microsoft.AspNetCore.Routing.RouteCollection());
            var request = new Microsoft.AspNetCore.Http.DefaultHttpContext { RequestServices = new ServiceCollection().AddRouting().BuildServiceProvider() };
            var urlHelper = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(request, routeData, new Microsoft.AspNetCore.Mvc.Abstractions.ActionDescriptor()));

            // Asks the usage pop-in about the one new role, with the route-less url helper built
            // above.
            var popin = Assert.IsType<PartialViewResult>(AdministrationRequest.NewController<RolesController>(_backEnd, urlHelper).CheckRolesAssignments(new List<long> { roleId }));

            // Exactly one workflow entry for the role, naming it and the single workflow saved
            // here.
            var usage = Assert.Single(((RoleUsageViewModel)popin.Model).AssignedWorkflows);
            Assert.Equal("c22 transition role", usage.RoleLabel);
            Assert.Equal(workflowId, Assert.Single(usage.Workflows).WorkflowId);
        }

        [Fact]
        public void A_group_whose_only_role_is_deleted_in_two_domains_is_given_the_default_role_in_both()
        {
            var container = _backEnd.Container;
            var roleId = SaveRole("h71 two domains role");
            var group = new UserGroup();
            // Gives the group its internal name and description before it is saved.
            group.SetInternalFields("h71 two domains group", "h71");
            var groupId = container.Resolve<IUserGroupManagementService>().Update(group).UserGroupId.Value;
            var common = container.Resolve<IDomainService>().GetCommonDomain().Id.Value;
            // A second domain, so the group can hold the same role in two domains.
            var other = container.Resolve<IDomainManagementService>().Save(new DomainActionViewModel { InternalName = "h71 second domain", InternalDescription = "h71" }).DomainId.Value;
            var groupRoles = container.Resolve<IUserGroupRoleService>();
            // The group's only role, given once in each domain.
            groupRoles.SaveList(new List<UserGroupRole> { new UserGroupRole(groupId, roleId, common), new UserGroupRole(groupId, roleId, other) });

            NewRolesController().RolesDelete(new List<long> { roleId });

            var everyone = container.Resolve<IRoleService>().GetByName("Everyone").Id;
            // The expected order common then other assumes the seeded common domain has a lower id
            // than the domain made in this test.
            Assert.Equal(new[] { common, other }, groupRoles.GetForUserGroup(groupId).Where(r => r.RoleId == everyone).Select(r => r.DomainId).OrderBy(d => d));
        }

        [Fact]
        public void Deleting_no_role_answers_a_single_info_notification()
        {
            // An empty list reaches no role; the answer's value is then the notification list
            // itself, not an object holding it.
            var ok = Assert.IsType<OkObjectResult>(NewRolesController().RolesDelete(new List<long>()));

            var notification = Assert.Single(Assert.IsAssignableFrom<IEnumerable<UserNotification>>(ok.Value));
            Assert.Equal("info", notification.Type);
        }
    }
}
