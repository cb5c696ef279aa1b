/*
 * Drives the application settings controller directly, the way the admin's pages call it: a page
 * model is read from one call, edited, and posted back through a fresh controller. Each saved
 * value is then read back through the setting service after its cache is cleared. The tests share
 * the seeded back end of the BackEnd collection, so what one test saves stays for the others. Each
 * test therefore compares against the value it read before its own change, or uses addresses and
 * names no other test uses.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// Application settings administration called in-process on the shared seeded back end by the signed-in admin.
    /// </summary>
    [Collection("BackEnd")]
    public class ApplicationSettingsControllerTests
    {
        /// <summary>
        /// Shared by every class of the BackEnd collection; its Container is where the tests read
        /// back what a controller call saved.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ApplicationSettingsControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        // The settings pages build their reset link with Url.Action: the route values give the path.
        private sealed class PathRouter : IRouter
        {
            /// <summary>
            /// Incoming requests are never routed here, so the call completes at once without
            /// choosing a handler.
            /// </summary>
            public Task RouteAsync(RouteContext context) => Task.CompletedTask;

            /// <summary>
            /// Joins the area, controller and action route values in that order; for example
            /// Administration, ApplicationSettings and SetupSmtp give
            /// /Administration/ApplicationSettings/SetupSmtp. A missing key reads as null from the
            /// route values and becomes an empty segment.
            /// </summary>
            public VirtualPathData GetVirtualPath(VirtualPathContext context) =>
                new VirtualPathData(this, "/" + string.Join("/", new[] { "area", "controller", "action" }.Select(k => context.Values[k])));
        }

        /// <summary>
        /// Every call gets its own controller, so model state added in one test step never reaches
        /// another call.
        /// </summary>
        private ApplicationSettingsController NewController()
        {
            var controller = AdministrationRequest.NewController<ApplicationSettingsController>(_backEnd);
            var routeData = new RouteData();
            // UrlHelper asks the first router of its route data for virtual paths, so without
            // PathRouter Url.Action would have nothing to build the reset link with.
            routeData.Routers.Add(new PathRouter());
            // The helper reuses the controller's own HttpContext, so links are built for the same
            // request the action runs in.
            controller.Url = new UrlHelper(new ActionContext(controller.HttpContext, routeData, new Microsoft.AspNetCore.Mvc.Abstractions.ActionDescriptor()));
            return controller;
        }

        /// <summary>
        /// ClearCache comes first so that a value saved by a controller call is read back, not a
        /// copy cached before the save.
        /// </summary>
        private string SettingValue(string key)
        {
            var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
            settings.ClearCache();
            return settings.GetSettingValue(key);
        }

        [Fact]
        public void The_smtp_settings_are_listed_and_a_changed_server_name_is_saved()
        {
            // The SMTP page is the shared DefaultView filled with the settings of the Smtp
            // category.
            var view = Assert.IsType<ViewResult>(NewController().SetupSmtp());
            Assert.Equal("DefaultView", view.ViewName);
            var model = Assert.IsType<SettingsListByCategoryModel>(view.Model);
            Assert.Equal("Smtp", model.CategoryName);
            // Single also fails the test if the category lists the server name twice or not at
            // all.
            var serverName = model.Settings.Single(s => s.SettingName == "App_SmtpServer_ServerName");
            serverName.StringValue = "smtp.h21.test";

            // The same model is posted from a second controller, as the page's form post would be.
            var redirect = Assert.IsType<LocalRedirectResult>(NewController().SaveSettings(model));

            // A successful save sends the browser back to the page's own reset link, built with
            // PathRouter.
            Assert.Equal(model.ResetLink, redirect.Url);
            Assert.Equal("smtp.h21.test", SettingValue("App_SmtpServer_ServerName"));
        }

        [Fact]
        public void Settings_posted_with_an_invalid_value_are_not_saved()
        {
            // The edited value would differ from the stored one, so an unchanged value afterwards
            // can only mean the save was refused.
            var model = (SettingsListByCategoryModel)Assert.IsType<ViewResult>(NewController().SetupSmtp()).Model;
            var before = SettingValue("App_SmtpServer_ServerName");
            model.Settings.Single(s => s.SettingName == "App_SmtpServer_ServerName").StringValue = before + "-h67";
            var controller = NewController();
            // The error is added by hand as model binding would add it for a badly typed field; it
            // names another setting than the edited one, so any model-state error blocks the whole
            // post.
            controller.ModelState.AddModelError("Settings[0].IntegerValue", "The value 'port' is not valid.");

            // The refused post still answers the same redirect as a successful one.
            Assert.IsType<LocalRedirectResult>(controller.SaveSettings(model));
            Assert.Equal(before, SettingValue("App_SmtpServer_ServerName"));
        }

        [Fact]
        public void A_setting_whose_existing_value_is_preserved_is_not_changed()
        {
            var model = (SettingsListByCategoryModel)Assert.IsType<ViewResult>(NewController().SetupSmtp()).Model;
            var login = model.Settings.Single(s => s.SettingName == "App_SmtpServer_UserName");
            var before = SettingValue("App_SmtpServer_UserName");
            // The text is changed as well, so an unchanged stored value shows that the flag alone
            // decides.
            login.StringValue = before + "-h21";
            login.PreserveExistingValue = true;

            NewController().SaveSettings(model);

            Assert.Equal(before, SettingValue("App_SmtpServer_UserName"));
        }

        [Fact]
        public void A_url_detection_with_an_address_already_listed_is_refused()
        {
            var first = new BrowserExtensionUrlDetection { Id = System.Guid.NewGuid(), Name = "h21 first", UrlBase = "https://h21.example/" };
            // The JSON answer's Result member is read by reflection through Member.
            Assert.Equal("success", Member<string>(Assert.IsType<JsonResult>(NewController().CreateUrlDetection(first)).Value, "Result"));

            var again = new BrowserExtensionUrlDetection { Id = System.Guid.NewGuid(), Name = "h21 again", UrlBase = "https://h21.example/" };
            // Only the UrlBase repeats; the Id and Name are new, so the duplicate check is made on
            // the address.
            Assert.Equal("error", Member<string>(Assert.IsType<JsonResult>(NewController().CreateUrlDetection(again)).Value, "Result"));

            var model = (BrowserExtensionSettingsViewModel)Assert.IsType<ViewResult>(NewController().SetupBrowserExtension()).Model;
            // Single with the predicate also proves that the refused detection left no second row
            // with that address.
            Assert.Equal(first.Id, Assert.Single(model.UrlDetectionList, u => u.UrlBase == "https://h21.example/").Id);
        }

        [Fact]
        public void A_url_detection_is_created_edited_and_deleted_each_answering_the_result_and_notification_its_pop_in_and_list_read()
        {
            var detection = new BrowserExtensionUrlDetection { Id = System.Guid.NewGuid(), Name = "h61 intranet", UrlBase = "https://h61.example/" };
            // The three calls run in order, each on its own controller: create, then update by the
            // id as a string, then delete; all answers are gathered before any check.
            var answers = new[]
            {
                NewController().CreateUrlDetection(detection),
                NewController().UpdateUrlDetection(detection.Id.ToString(), "https://h61-edited.example/"),
                NewController().DeleteUrlDetection(detection.Id.ToString())
            }.Select(answer => Assert.IsType<JsonResult>(answer).Value).ToList();

            // The pop-in and the list refresh on data.Result == 'success' and show data.Notification (NameEntity, Message, Type).
            Assert.All(answers, answer => Assert.Equal("success", Member<string>(answer, "Result")));
            // Every answer carries a notification of type success with a message the pop-in can
            // show.
            Assert.All(answers, answer => Assert.Equal("success", Member<UserNotification>(answer, "Notification").Type));
            Assert.All(answers, answer => Assert.False(string.IsNullOrEmpty(Member<UserNotification>(answer, "Notification").Message)));
            var model = (BrowserExtensionSettingsViewModel)Assert.IsType<ViewResult>(NewController().SetupBrowserExtension()).Model;
            // After the delete the detection is gone from the list the browser extension page
            // reads.
            Assert.DoesNotContain(model.UrlDetectionList, u => u.Id == detection.Id);
        }

        /// <summary>
        /// Reads a public property by name and casts it; if the property is absent, GetProperty
        /// returns null and the call throws, failing the test.
        /// </summary>
        private static T Member<T>(object value, string name) => (T)value.GetType().GetProperty(name).GetValue(value);
    }
}
