/*
 * Renders the signed-in admin's own screens (the profile pop-in, the password forms, the data
 * quality pop-in, the tasks list and the saved impact analyses) and checks that the HTML carries
 * the inputs, ids and labels their actions and scripts rely on. NewController creates the
 * signed-in context with a URL helper and the URI generator, builds the controller from that
 * context's services and gives it a ControllerContext. Each test then calls an action and passes
 * its view name and model to ViewRenderingTests.Render.
 */
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.PersonalSpace.Controllers;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The written views of the user's own screens: the profile pop-in, the password forms and the tasks list.
    /// </summary>
    [Collection("BackEnd")]
    public class PersonalViewsTests
    {
        private readonly BackEndFixture _backEnd;

        public PersonalViewsTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>
        /// The context is returned through out so that the test renders with the same services the
        /// controller used.
        /// </summary>
        private T NewController<T>(out HttpContext httpContext) where T : Controller
        {
            httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _,
                builder =>
                {
                    // The URL helper and URI generator are registered so the views and actions can
                    // build their links.
                    builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>();
                    builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
                });
            var controller = ActivatorUtilities.CreateInstance<T>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            return controller;
        }

        [Fact]
        public async Task The_profile_pop_in_shows_the_user_and_the_forms_of_his_defaults()
        {
            var controller = NewController<ProfileUserController>(out var httpContext);
            // GetProfile answers a partial view, the content of the profile pop-in.
            var result = Assert.IsType<PartialViewResult>(controller.GetProfile());

            var html = await ViewRenderingTests.Render(httpContext, "Common", "ProfileUser", result.ViewName, result.Model, isMainPage: false);

            // The seeded user with login "Admin" is the one the context signs in, so his encoded
            // email must appear in a table cell.
            var admin = _backEnd.Container.Resolve<IUserService>().GetByLogin("Admin");
            Assert.Contains("<td>" + HtmlEncoder.Default.Encode(admin.Email) + "</td>", html);
            // These four names are the inputs the profile's default-role, default-domain, language
            // and role forms post.
            Assert.Contains("name=\"DefaultRoles\"", html);
            Assert.Contains("name=\"SelectDefaultDomainId\"", html);
            Assert.Contains("name=\"DefaultLanguageId\"", html);
            Assert.Contains("name=\"SelectedRoles\"", html);
        }

        [Fact]
        public async Task The_password_forms_have_the_current_password_input_and_the_antiforgery_token()
        {
            var controller = NewController<ProfileUserController>(out var httpContext);
            // ResetPassword answers the profile's partial password form.
            var result = Assert.IsType<PartialViewResult>(controller.ResetPassword());

            var profileForm = await ViewRenderingTests.Render(httpContext, "Common", "ProfileUser", result.ViewName, result.Model, isMainPage: false);
            // The account's own password view is rendered with no area and an empty model, to
            // check it has the same inputs as the profile's form.
            var accountForm = await ViewRenderingTests.Render(httpContext, null, "Account", "ResetPassword", new CalreVik.Front.UI.Models.Account.ResetPasswordViewModel());

            // Both forms must post the current password, the new one and its confirmation,
            // together with the antiforgery token.
            foreach (var html in new[] { profileForm, accountForm })
            {
                Assert.Contains("name=\"OldPassword\"", html);
                Assert.Contains("name=\"Password\"", html);
                Assert.Contains("name=\"ConfirmPassword\"", html);
                Assert.Contains("name=\"__RequestVerificationToken\"", html);
            }
        }

        [Fact]
        public async Task The_data_quality_pop_in_of_a_seeded_information_shows_the_last_value_of_each_control()
        {
            var controller = NewController<DataQualityController>(out var httpContext);
            var container = _backEnd.Container;
            var type = container.Resolve<IMetadataTypeService>().GetByName("ApplicationInformation");
            // First throws if the seeded data holds no instance of that type, which fails the
            // test.
            var metadata = container.Resolve<IMetadataInstanceService>().GetAllForMetadataType(type.Id.Value).First();

            // The seeded control associations hold no optimum threshold.
            var result = Assert.IsType<PartialViewResult>(controller.GetDataQualityForMetadata(metadata.Id.Value));

            var model = Assert.IsType<CalreVik.Front.UI.Models.Shared.Metadata.DataQuality.DataQualityViewModel>(result.Model);
            // HaveData is checked first so that the rendered view is the one that shows the
            // gauges.
            Assert.True(model.HaveData);
            var html = await ViewRenderingTests.Render(httpContext, "Common", "DataQuality", result.ViewName, model, isMainPage: false);
            // Each control's name must appear encoded as a cell's whole content.
            Assert.All(model.ArcGaugeSets, gauge => Assert.Contains(">" + HtmlEncoder.Default.Encode(gauge.ControlName) + "</td>", html));
        }

        [Fact]
        public async Task The_tasks_page_renders_the_grids_of_the_users_tasks_and_the_deletion_of_the_checked_demands()
        {
            var controller = NewController<UserTasksController>(out var httpContext);
            var result = Assert.IsType<ViewResult>(controller.Index());

            var html = await ViewRenderingTests.Render(httpContext, "PersonalSpace", "UserTasks", result.ViewName ?? "Index", result.Model);

            Assert.Contains("id=\"MyTasksToDoGrid\"", html);
            Assert.Contains("id=\"MyDemandsGrid\"", html);
            // The user's demands are checked in their list and deleted by its button.
            Assert.Matches("id=\"MyDemandsGrid\"[^>]*><table><thead><tr><th data-select=\"true\">", html);
            // The delete button must call the same function the page defines.
            Assert.Contains("id=\"DeleteUserTasks\" onclick=\"deleteSelectedUserTasks()\"", html);
        }

        [Fact]
        public async Task The_saved_impact_analyses_page_draws_its_toolbar_delete_tool_that_opens_its_confirmation()
        {
            var controller = NewController<UserImpactAnalysisController>(out var httpContext);
            var result = Assert.IsType<ViewResult>(controller.Index());

            var html = await ViewRenderingTests.Render(httpContext, "PersonalSpace", "UserImpactAnalysis", result.ViewName ?? "Index", result.Model);

            // The grid's toolbar custom tool, which the page's script enables on selection, opens the confirmation pop-in.
            var tool = Regex.Match(html, "<div id=\"delete-impact-analysis-btn\" class=\"k-toolbar-item [^\"]*custom-btn-disabled[^\"]*\" onclick=\"showDialog\\(&#x27;(\\w+)&#x27;\\)\"><div class='custom-btn");
            // The pattern requires the delete tool to be rendered disabled, with an onclick that
            // calls showDialog. &#x27; is the encoded apostrophe around the pop-in's id, which the
            // pattern captures.
            Assert.True(tool.Success);
            // A pop-in with the captured id must exist, so the tool opens a confirmation that is
            // really on the page.
            Assert.Contains("<div id=\"" + tool.Groups[1].Value + "\" class=\"popin\"", html);
        }
    }
}
