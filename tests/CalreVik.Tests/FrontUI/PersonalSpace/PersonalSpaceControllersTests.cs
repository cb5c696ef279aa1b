/*
 * Calls the profile, API token, export and task controllers in-process on the shared seeded back
 * end. SignedInAdmin builds a navigation context for the seeded "Admin" user and sets him as the
 * container's explicit acting user. NewController then gives each controller its own child
 * lifetime scope, holding that navigation context, the front modules and a URL helper on empty
 * routing. Tests call SignedInAdmin before NewController and build a new controller for each
 * action, like separate requests sharing one signed-in state; Dispose resets the acting user after
 * each test. Member reads the anonymous objects the JSON actions return, and UserCommentsTestData
 * picks a commentable metadata instance for these tests and the comment tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.Export;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.ProfileUser;
using CalreVik.Front.UI.Areas.Common.Models.Tasks;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserApiToken;
using CalreVik.Front.UI.Models.APITokens;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport;
using CalreVik.Tests.Database;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using PersonalSpaceApiTokenController = CalreVik.Front.UI.Areas.PersonalSpace.Controllers.UserApiTokenController;
using UserExportController = CalreVik.Front.UI.Areas.PersonalSpace.Controllers.UserExportController;

namespace CalreVik.Tests.FrontUI.PersonalSpace
{
    /// <summary>
    /// The user's own pages (profile, API tokens, exports) and the tasks of a metadata instance,
    /// called in-process on the seeded back end (they sit behind the licence filter), signed in as
    /// the seeded administrator in a domain where he holds a role.
    /// </summary>
    [Collection("BackEnd")]
    public class PersonalSpaceControllersTests : IDisposable
    {
        private readonly BackEndFixture _backEnd;

        public PersonalSpaceControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// Undoes the SetExplicitUser call made in SignedInAdmin once the test ends, because the
        /// whole collection shares the container.
        /// </summary>
        public void Dispose() => _backEnd.Container.Resolve<IActingUserManager>().SetExplicitUser(null);

        internal static SimpleNavigationContextManager SignedInAdmin(IContainer container, long? domainId = null)
        {
            // First throws if the seed has no user with this login.
            var admin = container.Resolve<IUserService>().GetAll().First(u => u.Login == "Admin");
            var owned = container.Resolve<IUserSecurityService>().GetOwnedRoleAndDomains(admin).ToList();
            // Prefers a pair in the requested domain. With no domainId any pair matches, and when
            // none is in that domain it falls back to the first pair. Example: with pairs (domain
            // 1, role 4), (domain 2, role 5), (domain 2, role 6) and domainId 2, it picks (2, 5);
            // owned.First throws if the admin owns no pair.
            var roleAndDomain = owned.FirstOrDefault(rd => domainId == null || rd.DomainId == domainId) ?? owned.First();
            // Collects every role the admin owns in the chosen domain, so the example above gives
            // [5, 6].
            var roleIds = owned.Where(rd => rd.DomainId == roleAndDomain.DomainId).Select(rd => rd.RoleId.Value).ToList();
            // The mappers stamp the tracking columns with the acting user of the locator's container.
            container.Resolve<IActingUserManager>().SetExplicitUser(admin);
            var navigation = new SimpleNavigationContextManager();
            // The same role ids go into both role lists. The time zone starts at UTC, which
            // An_unknown_time_zone_changes_nothing relies on.
            navigation.Set(admin, container.Resolve<ILanguageService>().GetById(admin.DefaultLanguageId.Value),
                container.Resolve<IDomainService>().GetById(roleAndDomain.DomainId.Value), roleIds, roleIds,
                new List<long>(), new List<long>(), TimeZoneInfo.Utc.Id, null, null);
            return navigation;
        }

        internal static T NewController<T>(IContainer container, SimpleNavigationContextManager navigation) where T : Controller
        {
            var httpContext = new DefaultHttpContext();
            // A fresh child scope per controller keeps these registrations, and the per-scope
            // rights provider, out of the shared container.
            var scope = container.BeginLifetimeScope(builder =>
            {
                builder.RegisterModule<GlobalBLLFrontModule>();
                builder.RegisterModule<WebResourcesModule>();
                // The accessor points at the same HttpContext the controller receives below.
                builder.RegisterInstance(new HttpContextAccessor { HttpContext = httpContext }).As<IHttpContextAccessor>();
                builder.RegisterInstance(navigation).As<INavigationContextManager>();
                builder.RegisterType<SimpleUserRightsProvider>().As<IActiveUserRightsProvider>().InstancePerLifetimeScope();
                builder.RegisterInstance<ITempDataDictionaryFactory>(new TempDataDictionaryFactory(new Administration.NoTempDataStore()));
                // As the web host adds them (Startup): the hosting environment, and the URI generator on routing with no endpoints.
                builder.RegisterInstance<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>(new Start.AccountControllerTests.WebRoot());
                // The LinkGenerator comes from a separate provider that has routing but no
                // endpoints, so links are generated against an empty endpoint set.
                builder.RegisterInstance(new ServiceCollection().AddLogging().AddRouting().BuildServiceProvider().GetRequiredService<LinkGenerator>());
                builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
            });
            var services = new AutofacServiceProvider(scope);
            httpContext.RequestServices = services;
            var routeData = new RouteData();
            // An empty RouteCollection gives the UrlHelper a router to ask, though that router
            // holds no routes.
            routeData.Routers.Add(new RouteCollection());
            var urlHelper = new UrlHelper(new ActionContext(httpContext, routeData, new ActionDescriptor()));
            // UserExportController takes the URL helper in its constructor, passed here as an
            // extra argument that ActivatorUtilities matches by type. Other controllers get it
            // only through Url below.
            var controller = typeof(T) == typeof(UserExportController)
                ? ActivatorUtilities.CreateInstance<T>(services, urlHelper)
                : ActivatorUtilities.CreateInstance<T>(services);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = routeData };
            controller.Url = urlHelper;
            return controller;
        }

        /// <summary>
        /// Reads a public property by its exact, case-sensitive name through reflection. A missing
        /// name throws NullReferenceException, and a wrong TValue throws InvalidCastException.
        /// </summary>
        internal static TValue Member<TValue>(object value, string name) => (TValue)value.GetType().GetProperty(name).GetValue(value);

        /// <summary>
        /// Signs in with the first role and domain pair the admin owns.
        /// </summary>
        private T NewController<T>() where T : Controller => NewController<T>(_backEnd.Container, SignedInAdmin(_backEnd.Container));

        [Fact]
        public void The_profile_shows_the_signed_in_user_and_a_new_time_zone_is_kept()
        {
            var container = _backEnd.Container;
            var navigation = SignedInAdmin(container);

            var profile = Assert.IsType<PartialViewResult>(NewController<ProfileUserController>(container, navigation).GetProfile());
            Assert.Equal("~/Areas/Common/Views/ProfileUser/_ProfileUser.cshtml", profile.ViewName);
            var model = Assert.IsType<ProfileUserModel>(profile.Model);
            Assert.Equal("Admin", model.Login);
            Assert.NotEmpty(model.ActiveRoles);

            // ChangeTimeZone updates the navigation context it was given, so a later controller
            // built on the same navigation reads the new zone.
            var redirect = Assert.IsType<RedirectToActionResult>(NewController<ProfileUserController>(container, navigation).ChangeTimeZone("Europe/Paris"));
            Assert.Equal(("Index", "Dashboard"), (redirect.ActionName, redirect.ControllerName));
            Assert.Equal("Europe/Paris", navigation.UserTimeZone);
            var zone = Assert.IsType<PartialViewResult>(NewController<ProfileUserController>(container, navigation).GetTimeZoneUser());
            Assert.Equal("Europe/Paris", Assert.IsType<TimeZoneProfileUserModel>(zone.Model).TimeZoneUsers);
        }

        [Fact]
        public void An_unknown_time_zone_changes_nothing()
        {
            var navigation = SignedInAdmin(_backEnd.Container);

            // The unknown id must be ignored without an exception, leaving the UTC zone set by
            // SignedInAdmin.
            NewController<ProfileUserController>(_backEnd.Container, navigation).ChangeTimeZone("Nowhere/Never");

            Assert.Equal(TimeZoneInfo.Utc.Id, navigation.UserTimeZone);
        }

        [Fact]
        public void The_token_grid_lists_the_users_tokens_and_revoking_leaves_other_users_tokens_alone()
        {
            var container = _backEnd.Container;
            var tokens = container.Resolve<IApiTokenService>();
            var navigation = SignedInAdmin(container);
            var other = container.Resolve<IUserService>().GetAll().First(u => u.Id != navigation.UserId);
            // The token name gets 8 hex characters of a GUID, so repeated runs on the same
            // database give distinct names.
            var own = new ApiToken { UserId = navigation.UserId.Value, TokenName = "own-" + Guid.NewGuid().ToString("N")[..8], Type = ApiAction.READ, CreationDate = DateTime.UtcNow, ExpirationDate = DateTime.UtcNow.AddDays(30) };
            var foreign = new ApiToken { UserId = other.Id.Value, TokenName = "foreign", Type = ApiAction.READ, CreationDate = DateTime.UtcNow, ExpirationDate = DateTime.UtcNow.AddDays(30) };
            tokens.Save(own);
            tokens.Save(foreign);

            var grid = Assert.IsType<JsonResult>(NewController<PersonalSpaceApiTokenController>(container, navigation).GetAllUserApiToken(new DataSourceRequest()));
            Assert.Contains(((DataSourceResult)grid.Value).Data.Cast<UserApiTokenGridViewModel>(), t => t.Name == own.TokenName);

            // Both ids are sent, but only the token owned by the signed-in user may end up
            // revoked.
            NewController<PersonalSpaceApiTokenController>(container, navigation).RevokeToken(new List<long> { own.Id.Value, foreign.Id.Value });

            Assert.True(tokens.GetById(own.Id.Value).Revoked);
            Assert.False(tokens.GetById(foreign.Id.Value).Revoked);
        }

        [Fact]
        public void A_token_name_with_a_forbidden_character_is_refused_with_an_error_and_no_token()
        {
            // The parameterless NewController signs in with the admin's first role and domain
            // pair.
            var result = Assert.IsType<JsonResult>(NewController<PersonalSpaceApiTokenController>().GenerateApiToken("bad@name", (int)ApiAction.READ));

            // A refusal shows in three places: Success is false, the model holds no token, and
            // there is one error notification.
            Assert.False(Member<bool>(result.Value, "Success"));
            Assert.Null(Member<OneTimeOnlyAPiTokenViewModel>(result.Value, "EncryptApiTokenModel").ApiToken);
            Assert.Equal("error", Assert.Single(Member<List<UserNotification>>(result.Value, "Notification")).Type);
        }

        [Fact]
        public void The_profiles_token_page_reads_a_generation_and_a_revocation_under_the_names_the_actions_give()
        {
            var container = _backEnd.Container;
            var navigation = SignedInAdmin(container);
            // This test uses the Common area's UserApiTokenController, not the PersonalSpace one
            // aliased above, and checks the property names its answers use.
            var name = "gen" + Guid.NewGuid().ToString("N")[..8];

            // The page shows the notification, and the token when Success (the placeholder key of the first commit refuses it).
            var generated = Assert.IsType<JsonResult>(NewController<UserApiTokenController>(container, navigation).GenerateApiToken(name, (int)ApiAction.READ)).Value;
            var model = Member<OneTimeOnlyAPiTokenViewModel>(generated, "EncryptApiTokenModel");
            Assert.Equal(name, model.TokenName);
            // This holds whichever way generation goes: a token is present exactly when Success is
            // true.
            Assert.Equal(model.ApiToken != null, Member<bool>(generated, "Success"));
            Assert.Single(Member<List<UserNotification>>(generated, "Notification"));

            var tokens = container.Resolve<IApiTokenService>();
            var own = new ApiToken { UserId = navigation.UserId.Value, TokenName = "rev" + Guid.NewGuid().ToString("N")[..8], Type = ApiAction.READ, CreationDate = DateTime.UtcNow, ExpirationDate = DateTime.UtcNow.AddDays(30) };
            tokens.Save(own);
            var revoked = Assert.IsType<JsonResult>(NewController<UserApiTokenController>(container, navigation).RevokeToken(new List<long> { own.Id.Value })).Value;
            // The revocation answers with lower-case property names, which Member must match
            // exactly, and carries the translated RevokeSuccess label.
            Assert.Equal(container.Resolve<IUITranslationProvider>().GetLabel("UIUserContextualApiToken", "RevokeSuccess"), Member<string>(revoked, "resultMessage"));
            Assert.Equal("success", Member<string>(revoked, "type"));
            Assert.True(tokens.GetById(own.Id.Value).Revoked);
        }

        [Fact]
        public void The_exports_grid_lists_the_users_exports_and_leaves_out_one_of_an_unknown_context()
        {
            var container = _backEnd.Container;
            var navigation = SignedInAdmin(container);
            var exports = container.Resolve<IExportFileService>();
            var search = "export-" + Guid.NewGuid().ToString("N");
            // Two exports share one search text and differ only by context key; the grid knows one
            // key and not the other.
            foreach (var context in new[] { "SimpleSearch", "NoSuchContext" })
            {
                var export = new ExportFile(container.Resolve<ILanguageService>());
                export.ExportType = ExportTypeEnum.Excel;
                export.ExportContextKey = context;
                export.ExportEntityKey = "MetadataList";
                export.SearchContent = search;
                export.Filename = search + context + ".xlsx";
                export.LanguageId = navigation.ActiveLanguageId;
                export.CreationUserId = navigation.UserId;
                export.CreationTime = DateTime.UtcNow;
                exports.Save(export);
            }

            var grid = Assert.IsType<JsonResult>(NewController<UserExportController>(container, navigation).GetAllUserExport(new DataSourceRequest()));

            // Rows are matched by OriginContext, which carries the search text, so exactly one of
            // the two exports must be listed.
            var rows = ((DataSourceResult)grid.Value).Data.Cast<UserExportGridViewModel>().Where(r => r.OriginContext == search).ToList();
            Assert.Single(rows);
        }

        [Fact]
        public void A_task_created_on_a_metadata_instance_moves_on_and_its_history_keeps_the_comment()
        {
            var container = _backEnd.Container;
            var metadataId = UserCommentsTestData.AnyMetadataInstance(container);
            var navigation = SignedInAdmin(container, container.Resolve<IMetadataInstanceService>().GetById(metadataId).GetDomainId());

            var created = Assert.IsType<JsonResult>(NewController<MetadataTasksController>(container, navigation)
                .MetadataTaskAction(null, metadataId, "Check the owner", "before the audit", "U" + navigation.UserId, DateTime.UtcNow.AddDays(7)));
            Assert.True(Member<bool>(created.Value, "isSuccess"));
            var taskId = Member<long>(created.Value, "taskId");

            // After the move to "In Progress" with the comment "started", the answer must list
            // "Finished" as the only next state.
            var moved = Assert.IsType<JsonResult>(NewController<MetadataTasksController>(container, navigation).MoveTaskToNextState(taskId, "In Progress", "started"));
            Assert.Equal(new[] { "Finished" }, Member<List<TaskStateViewModel>>(moved.Value, "TaskStates").Select(s => s.InternalName));

            var detail = Assert.IsType<PartialViewResult>(NewController<MetadataTasksController>(container, navigation).GetTaskDetailForMetadata(taskId));
            Assert.Equal("~/Areas/Common/Views/Tasks/_TaskDetail.cshtml", detail.ViewName);
            var task = Assert.IsType<MetadataTaskActionViewModel>(detail.Model);
            Assert.Equal(metadataId, task.MetadataId);
            // The history must keep the move's comment, and the assignment string comes back in
            // the same "U" form it was sent in.
            Assert.Contains(task.TaskStateHistories, h => h.Comment == "started");
            Assert.Equal("U" + navigation.UserId, task.StringAssignmentId);
        }

        [Fact]
        public void A_task_given_to_a_role_answers_with_its_new_assignment()
        {
            var container = _backEnd.Container;
            var metadataId = UserCommentsTestData.AnyMetadataInstance(container);
            var navigation = SignedInAdmin(container, container.Resolve<IMetadataInstanceService>().GetById(metadataId).GetDomainId());
            var created = Assert.IsType<JsonResult>(NewController<MetadataTasksController>(container, navigation)
                .MetadataTaskAction(null, metadataId, "Review the owner", "", "U" + navigation.UserId, DateTime.UtcNow.AddDays(7)));
            var taskId = Member<long>(created.Value, "taskId");
            // A role the admin holds in the instance's domain.
            var roleId = navigation.SelectedRoleIds.First();

            var updated = Assert.IsType<JsonResult>(NewController<MetadataTasksController>(container, navigation)
                .MetadataTaskAction(taskId, metadataId, "Review the owner", "", "R" + roleId, DateTime.UtcNow.AddDays(7)));

            var result = Member<CalreVik.BLL.Services.Tasks.TaskManagementResult>(updated.Value, "TaskManagementResult");
            // The tuple comparison checks both fields at once: the role is set and the user is
            // cleared.
            Assert.Equal(((long?)roleId, (long?)null), (result.Assignment.RoleId, result.Assignment.UserId));
        }

        [Fact]
        public void A_task_without_a_name_is_not_saved()
        {
            var container = _backEnd.Container;
            var metadataId = UserCommentsTestData.AnyMetadataInstance(container);
            // Counts the open tasks on the instance before the attempt.
            var before = container.Resolve<ITaskService>().GetNonClosedTasksForMetadataId(metadataId).Count();

            var result = Assert.IsType<JsonResult>(NewController<MetadataTasksController>()
                .MetadataTaskAction(null, metadataId, "", "no name", "U1", DateTime.UtcNow.AddDays(1)));

            Assert.False(Member<bool>(result.Value, "isSuccess"));
            Assert.Equal("error", Assert.Single(Member<List<UserNotification>>(result.Value, "notifications")).Type);
            Assert.Equal(before, container.Resolve<ITaskService>().GetNonClosedTasksForMetadataId(metadataId).Count());
        }
    }

    internal static class UserCommentsTestData
    {
        /// <summary>A metadata instance of the seeded test data.</summary>
        public static long AnyMetadataInstance(IContainer container)
        {
            // Takes the first instance that has a domain and whose type allows comments. First
            // throws when the seed has none, and Id.Value assumes a saved instance.
            return container.Resolve<IMetadataInstanceService>().GetAll().First(m => m.GetDomainId() != null && m.MetadataType.AllowComments).Id.Value;
        }
    }
}
