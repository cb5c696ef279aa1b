/*
 * Renders administration pages with a signed-in admin context from ViewRenderingTests and checks
 * the HTML against what the matching controller actions return or accept. Each test creates its
 * controller from that context's request services and renders the view its action returns. It then
 * searches the markup for ids, fields and labels, or runs a function cut from the page under Node
 * with stubbed browser objects. Tests that post replay a POST with the page's antiforgery token
 * and cookie, inline or through PostWithPageToken, before calling the action directly with the
 * posted values. The log viewer test creates and removes its own temporary folder and archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.BLL.Services.Security.UserGroupManagement;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Logging;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Controllers;
using CalreVik.Front.UI.Areas.Administration.Controllers.ConnectivityAgents;
using CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;
using CalreVik.Front.UI.Areas.Administration.Models.Domains;
using CalreVik.Front.UI.Areas.Administration.Models.Logs;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Administration;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Views
{
    /// <summary>
    /// The administration views written as plain .cshtml: a list page (a grid read from its controller's action) and a
    /// form (the inputs its POST action binds, with the antiforgery token); a list's delete posted with the page's token.
    /// </summary>
    [Collection("BackEnd")]
    public class AdministrationViewsTests
    {
        private readonly BackEndFixture _backEnd;

        public AdministrationViewsTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public async Task The_domains_list_renders_a_grid_whose_columns_are_fields_of_the_rows_its_read_action_returns()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _,
                builder => builder.RegisterType<UserContextManager>().As<IUserContextManager>());
            var controller = ActivatorUtilities.CreateInstance<DomainsController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.DomainsList());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "Domains", result.ViewName, result.Model);

            // The grid is found by its id, and its rows are drawn through a template rather than
            // as plain cells.
            Assert.Contains("id=\"DomainsGrid\"", html);
            Assert.Contains("data-template=", html);
            // Reads the same rows the grid's data source fetches from GetAllDomains. The check
            // below needs at least one seeded domain.
            var rows = ((DataSourceResult)Assert.IsType<JsonResult>(controller.GetAllDomains(new DataSourceRequest())).Value).Data.Cast<DomainGridViewModel>().ToList();
            Assert.NotEmpty(rows);
            // nameof ties each expected data-field to a property of the row model. Renaming a
            // property without updating the view makes this test fail.
            foreach (var field in new[] { nameof(DomainGridViewModel.InternalName), nameof(DomainGridViewModel.Description), nameof(DomainGridViewModel.NumberOfUsers), nameof(DomainGridViewModel.DomainGroups) })
            {
                Assert.Contains($"data-field=\"{field}\"", html);
            }
        }

        [Fact]
        public async Task The_licences_page_renders_the_key_form_that_its_add_action_binds()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _);
            var controller = ActivatorUtilities.CreateInstance<LicensesController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.Index());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "Licenses", result.ViewName, result.Model);

            // Cuts the HTML from the form's id up to its first closing form tag, so the inputs
            // checked below must sit inside the license form itself. If the id is missing, IndexOf
            // gives -1 and Substring throws.
            var form = html.Substring(html.IndexOf("id=\"license-form\"", System.StringComparison.Ordinal));
            form = form.Substring(0, form.IndexOf("</form>", System.StringComparison.Ordinal));
            Assert.Contains("name=\"License\"", form);
            Assert.Contains("name=\"__RequestVerificationToken\"", form);
            Assert.Contains("type=\"submit\"", form);
            // The grid of existing licences lies outside the form, so it is searched in the whole
            // page.
            Assert.Contains("id=\"LicensesGrid\"", html);
        }

        [Fact]
        public async Task The_new_association_form_renders_the_override_pop_in_its_script_opens_with_its_seeded_title_message_and_save()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _);
            var controller = ActivatorUtilities.CreateInstance<AssociationsCommonController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            // The add action answers a partial view, rendered below with isMainPage: false.
            var result = Assert.IsType<PartialViewResult>(controller.AddAssociationElementDefinition());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "AssociationsCommon", result.ViewName, result.Model, isMainPage: false);

            // The save's script opens it by this id when the two types already have an association.
            Assert.Contains("showDialog(\"overrideAssociationPopIn\")", html);
            var start = html.IndexOf("<div id=\"overrideAssociationPopIn\"", System.StringComparison.Ordinal);
            Assert.True(start >= 0, "no pop-in with the id the script opens");
            // The pop-in runs from its opening tag to the first closing div after it. The title,
            // the message and the save call must all come before any nested div closes.
            var popIn = html.Substring(start, html.IndexOf("</div>", start, System.StringComparison.Ordinal) - start);
            var translations = httpContext.RequestServices.GetRequiredService<IUITranslationProvider>();
            // The title is compared HTML-encoded, as Razor writes the translated label into the
            // heading.
            Assert.Contains("<h2>" + HtmlEncoder.Default.Encode(translations.GetLabel("UI.Administration.AssociationDefinitionAction", "unDeleteAssociationPopInTitle")) + "</h2>", popIn);
            Assert.Contains(translations.GetLabel("UI.Administration.AssociationDefinitionAction", "unDeleteAssociationPopInMessage"), popIn);
            Assert.Contains("(saveNewAssociation)()", popIn);
        }

        [Fact]
        public async Task The_mail_server_page_renders_the_smtp_test_button_and_window_its_script_opens_and_the_portal_page_neither()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _);
            var controller = ActivatorUtilities.CreateInstance<ApplicationSettingsController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var translations = httpContext.RequestServices.GetRequiredService<IUITranslationProvider>();
            // The expected button and window markup are built from the translated labels, encoded
            // as the view writes them, so a label with a special character still matches.
            var button = "<button type=\"button\" id=\"smtpServerTest\">" + HtmlEncoder.Default.Encode(translations.GetLabel("UI.Administration.ApplicationSettings", "testSmtpServer")) + "</button>";
            var window = "id=\"smtpTestWindow\" title=\"" + HtmlEncoder.Default.Encode(translations.GetLabel("UI.Administration.ApplicationSettingsValidation", "smtpTestResult")) + "\"";

            // Runs the SMTP and the portal actions against the same three markers. Each marker
            // must appear exactly when isSmtp is true, for example all three on the SMTP page and
            // none on the portal page.
            foreach (var (action, isSmtp) in new (Func<IActionResult>, bool)[] { (controller.SetupSmtp, true), (controller.SetupPortal, false) })
            {
                var view = Assert.IsType<ViewResult>(action());
                var html = await ViewRenderingTests.Render(httpContext, "Administration", "ApplicationSettings", view.ViewName, view.Model);

                // The Smtp category's script binds the button's click to the window, refreshed from the SMTP test.
                Assert.Equal(isSmtp, html.Contains("settingsEditorManager.CustomizeSmtpView();"));
                Assert.Equal(isSmtp, html.Contains(button));
                Assert.Equal(isSmtp, html.Contains(window));
            }
        }

        [Fact]
        public async Task The_connectivity_agents_list_deletes_the_ticked_agents_with_the_antiforgery_token_it_renders()
        {
            // Creates three agents through the controller's save action on ports 49001, 49002 and
            // 49003, taking each new id from the redirect's route values. The first two are
            // deleted below and the third must survive.
            var ids = new[] { "h49 ticked agent 1", "h49 ticked agent 2", "h49 agent left" }.Select((name, i) =>
                (long)Assert.IsType<RedirectToActionResult>(AdministrationRequest.NewController<ScheduleAgentsController>(_backEnd, AdministrationRequest.UrlHelper())
                    .ScheduleAgentAction(new ScheduleAgentActionViewModel { InternalName = name, Adresse = "http://localhost", Port = 49001 + i })).RouteValues["id"]).ToList();
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            var controller = ActivatorUtilities.CreateInstance<ScheduleAgentsController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            // The list page is rendered only to obtain the confirmation script, the hidden token
            // and the antiforgery cookie the rendering writes.
            var result = Assert.IsType<ViewResult>(controller.ScheduleAgentsList());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "ScheduleAgents", result.ViewName, result.Model);

            // The confirmation's script posts the ticked ids with the token the page holds, as jQuery sends an object.
            var script = html.Substring(html.IndexOf("function confirmDeleteScheduleAgent()", System.StringComparison.Ordinal));
            Assert.Contains("__RequestVerificationToken: $(\"input[name=__RequestVerificationToken]\").val()", script);
            // Captures the value of the hidden token input the page rendered. Without a match the
            // captured value is empty and the check below turns the post away.
            var token = Regex.Match(html, "<input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            // The post shares the page's request services, so the antiforgery check validates with
            // the same services that issued the token.
            var post = new DefaultHttpContext { RequestServices = httpContext.RequestServices };
            post.Request.Method = "POST";
            post.Request.ContentType = "application/x-www-form-urlencoded";
            // Keeps the name=value part before the first ';' of the Set-Cookie header the
            // rendering wrote. The check pairs this cookie with the form token.
            post.Request.Headers.Cookie = httpContext.Response.Headers.SetCookie.ToString().Split(';')[0];
            // %5B%5D is the encoded "[]" that jQuery appends to array keys, so the key read back
            // below is listScheduleAgentIds[], holding the first two ids.
            post.Request.Body = new MemoryStream(Encoding.UTF8.GetBytes($"listScheduleAgentIds%5B%5D={ids[0]}&listScheduleAgentIds%5B%5D={ids[1]}&__RequestVerificationToken={System.Uri.EscapeDataString(token)}"));
            // The action's own antiforgery check lets the post through.
            var check = (IAsyncAuthorizationFilter)typeof(ScheduleAgentsController).GetMethod(nameof(ScheduleAgentsController.DeleteSelectedScheduleAgents))
                .GetCustomAttribute<ValidateAntiForgeryTokenAttribute>().CreateInstance(post.RequestServices);
            var authorization = new AuthorizationFilterContext(new ActionContext(post, new RouteData(), new ActionDescriptor()), new List<IFilterMetadata> { check });
            await check.OnAuthorizationAsync(authorization);
            // A null result means the token check passed and the request would reach the action.
            Assert.Null(authorization.Result);

            // The ids are parsed back from the posted form, so the action receives exactly what
            // the post carried.
            var ok = Assert.IsType<OkObjectResult>(controller.DeleteSelectedScheduleAgents(post.Request.Form["listScheduleAgentIds[]"].Select(long.Parse).ToList()));

            // One success notification answers the whole deletion, not one per agent.
            Assert.Equal("success", Assert.Single(Assert.IsType<List<UserNotification>>(ok.Value)).Type);
            var agents = httpContext.RequestServices.GetRequiredService<IScheduleAgentService>();
            // GetById answers null for the two deleted agents, while the third still comes back
            // with its own id.
            Assert.Equal(new long?[] { null, null, ids[2] }, ids.Select(id => agents.GetById(id, true, false)?.Id));
        }

        [Fact]
        public async Task The_synonyms_page_deletes_the_synonyms_ticked_on_every_page_of_its_grid()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            var controller = ActivatorUtilities.CreateInstance<SynonymsController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.Index());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "Synonyms", result.ViewName, result.Model);

            // The grid keeps its selection across its pages (PersistSelection): synonyms 11 and 12 ticked on the first page,
            // 21 on the second one, shown now. The confirmation posts what it reads of the grid.
            var start = html.IndexOf("function confirmDeleteSynonyms()", System.StringComparison.Ordinal);
            // Cuts the confirmation function up to the next one in the page, addSynonym, so the
            // code run under Node holds only that function.
            var function = html.Substring(start, html.IndexOf("function addSynonym()", start, System.StringComparison.Ordinal) - start);
            // The stub grid shows only row 21 selected on the shown page, while selectedKeyNames
            // holds all three ticked keys. The stub $ returns this grid for any selector, and
            // $.ajax prints the synonymIds it would post instead of sending them.
            var grid = "var grid = { select: function () { return ['row of 21']; }, dataItem: function () { return { Id: 21 }; }, selectedKeyNames: function () { return ['11', '12', '21']; } };"
                + "function $() { return { data: function () { return grid; } }; }"
                + "$.ajax = function (request) { console.log(JSON.stringify(request.data.synonymIds)); };";
            // Node evaluates the stubs, the cut function and a call to it given with -e. The test
            // needs node on the path.
            using var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node", new[] { "-e", grid + function + "confirmDeleteSynonyms();" })
                { RedirectStandardOutput = true, RedirectStandardError = true });
            var output = await node.StandardOutput.ReadToEndAsync();
            await node.WaitForExitAsync();
            // Expecting 11, 12 and 21 shows that the function posts the keys kept across pages and
            // not only the row selected on the page shown.
            Assert.Equal(new[] { 11L, 12L, 21L }, Newtonsoft.Json.JsonConvert.DeserializeObject<long[]>(output));
        }

        [Fact]
        public async Task A_new_tag_row_of_the_tags_list_starts_visible_in_its_model()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            var controller = ActivatorUtilities.CreateInstance<CalreVik.Front.UI.Areas.Administration.Controllers.TagsCustomization.TagsCustomizationController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.TagsList());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "TagsCustomization", result.ViewName, result.Model);

            // The grid's edit handler on a new, untouched row. As in the browser, the visible check box is checked by its
            // checked property (its value is only what it posts), and its change hands the model binding that state.
            var start = html.IndexOf("function EditGrid(e)", StringComparison.Ordinal);
            // Cuts the edit handler up to ConfirmHideTag, the next function in the page.
            var function = html.Substring(start, html.IndexOf("function ConfirmHideTag()", start, StringComparison.Ordinal) - start);
            // The box starts unchecked with the value 'true'. val and prop change it as jQuery
            // would, and change prints the checked state that the model binding receives.
            var page = "function ChangeGrid() { } function $() { return { tooltip: function () { } }; }"
                + "var box = { value: 'true', checked: false };"
                + "var input = { val: function (v) { box.value = String(v); return input; }, prop: function (n, v) { box[n] = v; return input; },"
                + " change: function () { console.log(JSON.stringify({ IsVisible: box.checked })); return input; } };"
                + "var container = { find: function (s) { return s.indexOf('IsVisible') >= 0 ? input : [{ setAttribute: function () { } }]; } };";
            // A new row the user hasn't touched: isNew answers true and dirty is false.
            var edit = "EditGrid({ model: { isNew: function () { return true; }, dirty: false }, container: container });";
            using var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node", new[] { "-e", page + function + edit })
                { RedirectStandardOutput = true, RedirectStandardError = true });
            var output = await node.StandardOutput.ReadToEndAsync();
            await node.WaitForExitAsync();
            // Passes only if the handler sets the checked property to true before raising change.
            // Setting the value alone would still print false.
            Assert.Equal("{\"IsVisible\":true}", output.Trim());
        }

        // The log viewer's folder of logs, as the NLog file targets give it in the web app.
        private sealed class LogFolder : ILoggingConfigurationManager
        {
            /// <summary>
            /// The one folder this configuration reports. It answers no file targets for the
            /// current execution and this folder as its only target folder.
            /// </summary>
            private readonly IDiskDirectory _folder;

            public LogFolder(IDiskDirectory folder) => _folder = folder;

            public IEnumerable<IDiskFile> GetFileTargetsCurrentExecution() => new IDiskFile[0];

            public IEnumerable<IDiskDirectory> GetFileTargetsFolders() => new[] { _folder };
        }

        [Fact]
        public async Task The_logs_ticked_in_the_log_viewer_are_archived_under_the_name_its_script_links_to_the_archive_download()
        {
            // A unique temporary folder holding one log file, so the list read below has exactly
            // the single row that Assert.Single expects.
            var folder = Path.Combine(Path.GetTempPath(), "h61-logs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "h61.log"), "h61 line");
            var container = _backEnd.Container;
            // The service is built by hand around LogFolder, so it lists the temporary folder
            // instead of the application's log targets.
            var logs = new ApplicationLogsService(new LogFolder(container.Resolve<IDirectoryManager>().GetDirectory(folder)),
                container.Resolve<IDirectoryManager>(), container.Resolve<IFileManager>(), container.Resolve<IArchiveManager>());
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _);
            // logs is passed as an explicit argument: ActivatorUtilities uses it for the matching
            // constructor parameter and resolves the rest from the request services.
            var controller = ActivatorUtilities.CreateInstance<LogViewerController>(httpContext.RequestServices, logs);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var row = Assert.Single(((DataSourceResult)Assert.IsType<JsonResult>(controller.GetLogsList(new DataSourceRequest())).Value).Data.Cast<LogFileGridViewModel>());

            // The list's script posts the ticked rows' ids (the grid's model id, FullNameUrl) and links result.archivePath to DownloadArchive.
            var archivePath = PersonalSpace.PersonalSpaceControllersTests.Member<string>(
                Assert.IsType<JsonResult>(controller.BuildArchiveForSelection(new List<string> { row.FullNameUrl }, new DataSourceRequest())).Value, "archivePath");
            var download = Assert.IsType<FileStreamResult>(controller.DownloadArchive(archivePath));
            try
            {
                // The download carries the same name. The finally block deletes the archive by
                // that name under the temporary folder.
                Assert.Equal(archivePath, download.FileDownloadName);
                using (var zip = new ZipArchive(download.FileStream))
                {
                    // The archive holds a single entry, named as the log file.
                    Assert.Equal("h61.log", Assert.Single(zip.Entries).Name);
                }
                // The page is rendered only after the download checks, to confirm that its script
                // reads the same archivePath member.
                var html = await ViewRenderingTests.Render(httpContext, "Administration", "LogViewer", "LogsList", Assert.IsType<ViewResult>(controller.LogsList()).Model);
                var script = html.Substring(html.IndexOf("function archiveSelection()", StringComparison.Ordinal));
                Assert.Contains("var archivePath = result.archivePath;", script);
            }
            finally
            {
                // Removes the folder and the archive even when an assertion fails. File.Delete on
                // a missing file doesn't throw.
                Directory.Delete(folder, true);
                File.Delete(Path.Combine(Path.GetTempPath(), archivePath));
            }
        }

        [Fact]
        public async Task The_roles_list_posts_its_delete_with_the_antiforgery_token_it_renders()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder =>
            {
                builder.RegisterType<UserContextManager>().As<IUserContextManager>();
                builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>();
            });
            var controller = ActivatorUtilities.CreateInstance<RolesController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.RolesList());

            // The view is named with the action's name here, while the other tests use the
            // ViewName of the result.
            var html = await ViewRenderingTests.Render(httpContext, "Administration", "Roles", nameof(RolesController.RolesList), result.Model);

            // RolesDelete checks the token as DeleteSelectedScheduleAgents does (the test above posts that one): the
            // confirmation's parameters, which the delete posts, carry the token the page holds.
            Assert.Matches("<input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"[^\"]+\"", html);
            var script = html.Substring(html.IndexOf("function ConfirmDeleteRoles()", System.StringComparison.Ordinal));
            // The token travels inside the parameters object that DeleteRoles posts, next to the
            // ticked role ids.
            Assert.Contains("var parameters = { roleIds: items, __RequestVerificationToken: $(\"input[name=__RequestVerificationToken]\").val() };", script);
            Assert.Contains("DeleteRoles(parameters)", script);
            // It reads back the names the action answers (notifications, ableToConfigureSecurity).
            Assert.Contains("loadNotification(result.notifications);", script);
            Assert.Contains("if (result.ableToConfigureSecurity) {", script);
        }

        // The form fields given, posted with the antiforgery token the rendered page holds and its cookie, through the
        // action's own checks: the action answers POST only, and its token check lets the post through.
        internal static async Task<HttpContext> PostWithPageToken(HttpContext page, string html, MethodInfo action, string form)
        {
            // The action must answer POST and nothing else, and it must carry a
            // ValidateAntiForgeryToken attribute, or the test fails before posting.
            Assert.Equal(new[] { "POST" }, action.GetCustomAttribute<HttpPostAttribute>()?.HttpMethods);
            Assert.NotNull(action.GetCustomAttribute<ValidateAntiForgeryTokenAttribute>());
            // Captures the hidden token input of the given HTML, which can be a whole page or a
            // pop-in holding its own form.
            var token = Regex.Match(html, "<input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            var post = new DefaultHttpContext { RequestServices = page.RequestServices };
            post.Request.Method = "POST";
            post.Request.ContentType = "application/x-www-form-urlencoded";
            // Keeps the name=value part of the first cookie the rendering set, the cookie the
            // token check pairs with the form token.
            post.Request.Headers.Cookie = page.Response.Headers.SetCookie.ToString().Split(';')[0];
            // form must already be url-encoded, as in "guid=…&url=…". The token is escaped on its
            // own before being appended.
            post.Request.Body = new MemoryStream(Encoding.UTF8.GetBytes(form + "&__RequestVerificationToken=" + Uri.EscapeDataString(token)));
            // The filter is created from the action's own attribute, so the test follows the check
            // that the action really declares.
            var check = (IAsyncAuthorizationFilter)action.GetCustomAttribute<ValidateAntiForgeryTokenAttribute>().CreateInstance(post.RequestServices);
            var authorization = new AuthorizationFilterContext(new ActionContext(post, new RouteData(), new ActionDescriptor()), new List<IFilterMetadata> { check });
            await check.OnAuthorizationAsync(authorization);
            Assert.Null(authorization.Result);
            // Returns the post so the caller reads the bound values back from its form and hands
            // them to the action directly.
            return post;
        }

        [Fact]
        public async Task The_user_groups_list_deletes_the_ticked_groups_with_the_antiforgery_token_it_renders()
        {
            // Creates two groups through the management service and keeps the ids it assigns.
            var ids = new[] { "Ticked group 1", "Ticked group 2" }.Select(name =>
            {
                var group = new UserGroup();
                group.SetInternalFields(name, name + " description");
                return _backEnd.Container.Resolve<IUserGroupManagementService>().Update(group).UserGroupId.Value;
            }).ToList();
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            var controller = ActivatorUtilities.CreateInstance<UserGroupsController>(httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            var result = Assert.IsType<ViewResult>(controller.UserGroupsList());

            var html = await ViewRenderingTests.Render(httpContext, "Administration", "UserGroups", result.ViewName, result.Model);

            // The confirmation's script posts the ticked ids with the token the page holds, as jQuery sends an object.
            var script = html.Substring(html.IndexOf("function ConfirmDeleteUserGroups()", StringComparison.Ordinal));
            Assert.Contains("var request = { selectedItems: items, __RequestVerificationToken: $(\"input[name=__RequestVerificationToken]\").val() };", script);
            // For ids 7 and 8 the body is selectedItems%5B%5D=7&selectedItems%5B%5D=8, followed by
            // the token.
            var post = await PostWithPageToken(httpContext, html, typeof(UserGroupsController).GetMethod(nameof(UserGroupsController.UserGroupsDelete)),
                string.Join("&", ids.Select(id => "selectedItems%5B%5D=" + id)));

            var ok = Assert.IsType<OkObjectResult>(controller.UserGroupsDelete(post.Request.Form["selectedItems[]"].Select(long.Parse).ToList(), new DataSourceRequest()));

            // One success notification answers the deletion of both groups.
            Assert.Equal("success", Assert.Single(Assert.IsAssignableFrom<IEnumerable<UserNotification>>(ok.Value)).Type);
            // Neither created id is left among all groups.
            Assert.DoesNotContain(_backEnd.Container.Resolve<IUserGroupService>().GetAllOrdered(), group => ids.Contains(group.Id.Value));
        }

        [Fact]
        public async Task The_browser_extension_page_adds_edits_and_deletes_a_url_detection_with_the_antiforgery_token_it_renders()
        {
            var httpContext = ViewRenderingTests.SignedInAdminHttpContext(_backEnd, out _, builder => builder.RegisterInstance(AdministrationRequest.UrlHelper()).As<IUrlHelper>());
            var controller = ActivatorUtilities.CreateInstance<ApplicationSettingsController>(httpContext.RequestServices);
            var routeData = new RouteData();
            // The route data gets an empty RouteCollection as its router, and the controller's Url
            // is a UrlHelper built over this same context.
            routeData.Routers.Add(new RouteCollection());
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = routeData };
            controller.Url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(httpContext, routeData, new ActionDescriptor()));
            var page = Assert.IsType<ViewResult>(controller.SetupBrowserExtension());
            var html = await ViewRenderingTests.Render(httpContext, "Administration", "ApplicationSettings", page.ViewName, page.Model);
            // The pop-in is rendered as a partial; its form holds its own token, so the create
            // post below uses the pop-in's HTML rather than the page's.
            var popInView = Assert.IsType<PartialViewResult>(controller.CreateUrlDetection());
            var popIn = await ViewRenderingTests.Render(httpContext, "Administration", "ApplicationSettings", popInView.ViewName, popInView.Model, isMainPage: false);
            // The pop-in's model is the new detection. Its Id is reused to create, edit and delete
            // the same entry.
            var detection = (BrowserExtensionUrlDetection)popInView.Model;
            // Cuts the page HTML from the first occurrence of from to the first occurrence of to
            // after it.
            string Script(string from, string to)
            {
                var start = html.IndexOf(from, StringComparison.Ordinal);
                return html.Substring(start, html.IndexOf(to, start, StringComparison.Ordinal) - start);
            }
            // The expression every post in the page's scripts must carry to send the token the
            // page holds.
            const string token = "__RequestVerificationToken: $(\"input[name=__RequestVerificationToken]\").val()";

            // The pop-in posts its form serialized: the token is one of its fields.
            var form = popIn.Substring(popIn.IndexOf("<form id=\"url-detection-form\"", StringComparison.Ordinal));
            Assert.Matches("<input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"[^\"]+\"", form.Substring(0, form.IndexOf("</form>", StringComparison.Ordinal)));
            // Names the parameter type because CreateUrlDetection also has the parameterless
            // overload called above.
            var created = await PostWithPageToken(httpContext, popIn, typeof(ApplicationSettingsController).GetMethod(nameof(ApplicationSettingsController.CreateUrlDetection), new[] { typeof(BrowserExtensionUrlDetection) }),
                $"Id={detection.Id}&Name=Intranet&UrlBase={Uri.EscapeDataString("https://intranet.example/")}");
            // The action is called with the values bound back from the posted form, so the Guid,
            // name and base URL are exactly those sent.
            Assert.Equal("success", Result(controller.CreateUrlDetection(new BrowserExtensionUrlDetection { Id = Guid.Parse(created.Request.Form["Id"]), Name = created.Request.Form["Name"], UrlBase = created.Request.Form["UrlBase"] })));

            // A row's save and the delete confirmation post the row's id with the token the page holds.
            Assert.Contains(token, Script("function saveUpdateUrl(", "function deleteUrl("));
            // The row's save posts the detection's id as guid together with the new base URL.
            var edited = await PostWithPageToken(httpContext, html, typeof(ApplicationSettingsController).GetMethod(nameof(ApplicationSettingsController.UpdateUrlDetection)),
                $"guid={detection.Id}&url={Uri.EscapeDataString("https://intranet-edited.example/")}");
            Assert.Equal("success", Result(controller.UpdateUrlDetection(edited.Request.Form["guid"], edited.Request.Form["url"])));
            var confirm = Script("function confirmDeleteUrl()", "function updateUrl(");
            // The delete confirmation must post, since DeleteUrlDetection answers POST only, as
            // PostWithPageToken checks.
            Assert.Contains("type: \"POST\"", confirm);
            Assert.Contains(token, confirm);
            var deleted = await PostWithPageToken(httpContext, html, typeof(ApplicationSettingsController).GetMethod(nameof(ApplicationSettingsController.DeleteUrlDetection)), $"guid={detection.Id}");
            Assert.Equal("success", Result(controller.DeleteUrlDetection(deleted.Request.Form["guid"])));

            // Reading the settings page again shows that the deleted detection is gone from its
            // list.
            var model = (CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings.BrowserExtensionSettingsViewModel)Assert.IsType<ViewResult>(controller.SetupBrowserExtension()).Model;
            Assert.DoesNotContain(model.UrlDetectionList, u => u.Id == detection.Id);
        }

        private static string Result(IActionResult answer)
        {
            // Reads the Result property of the JSON value by reflection, so it works for any value
            // type that exposes Result. Without that property GetProperty returns null and the
            // call throws.
            var value = Assert.IsType<JsonResult>(answer).Value;
            return (string)value.GetType().GetProperty("Result").GetValue(value);
        }
    }
}
