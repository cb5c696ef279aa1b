/*
 * Tests metadata items of the seeded type named Informations through the advanced module's
 * controllers and the common, impact analysis, organisation and tag controllers its pages call,
 * all in one signed-in admin HTTP context made in the constructor. NewController points
 * DependencyLocator at that context's lifetime scope and gives each controller fresh route data
 * and a url helper, so actions run as in a request of the program. Create fills and posts the
 * create page's form; most tests start from such an item named with a random six-character suffix
 * so names do not collide in the shared database. Some tests render Razor views and replay their
 * forms to check the antiforgery wiring; one waits for a background deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.Framework.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.AdvancedModule.Controllers;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.Common.Models.MetadataSubscription;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Views;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.AdvancedModule
{
    /// <summary>
    /// A metadata item of a seeded type made, opened, duplicated, deleted, put in the favourites and looked at in its
    /// history through the advanced module's controllers, as the signed-in admin of the program's container; from its grid
    /// and its page, exported, deleted, unlinked, commented and tagged through the controllers those pages call; deleted from the impact
    /// analysis panel, whose diagram is exported as SVG.
    /// </summary>
    [Collection("BackEnd")]
    public class MetadataControllerTests
    {
        private readonly BackEndFixture _backEnd;
        /// <summary>
        /// One admin context per test class instance; every controller built in a test shares it,
        /// with its services, cookies and navigation state.
        /// </summary>
        private readonly HttpContext _httpContext;
        private readonly long _typeId;
        private readonly IMetadataInstanceService _metadataInstances;

        public MetadataControllerTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
            // UriGenerator is registered as an extra, as the association model built by hand below
            // resolves it from the request services.
            _httpContext = ViewRenderingTests.SignedInAdminHttpContext(backEnd, out _, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            // GetByName throws if the seed data lacks the Informations type, as .Value does if it
            // has no id.
            _typeId = backEnd.Container.Resolve<IMetadataTypeService>().GetByName("Informations").Id.Value;
            _metadataInstances = backEnd.Container.Resolve<IMetadataInstanceService>();
        }

        private T NewController<T>() where T : Controller
        {
            // As in the program, the view models resolve their services from the request's container.
            DependencyLocator.SetContainer(((AutofacServiceProvider)_httpContext.RequestServices).LifetimeScope);
            // An empty route collection lets UrlHelper be built without any routes being mapped.
            var routeData = new RouteData();
            routeData.Routers.Add(new RouteCollection());
            // ActivatorUtilities fills the controller's constructor from the request's services,
            // as MVC does for a request.
            var controller = ActivatorUtilities.CreateInstance<T>(_httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = _httpContext, RouteData = routeData };
            controller.Url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(_httpContext, routeData, new ActionDescriptor()));
            return controller;
        }

        /// <summary>
        /// Single throws unless the item's categories hold exactly one field named Name.
        /// </summary>
        private static CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndFieldValueActionViewModel Name(MetadataInstanceActionViewModel model) =>
            model.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Single(f => f.Field.InternalName == "Name");

        // The create page's model with a name, saved as its form posts it; the model carries the new item's id.
        private MetadataInstanceActionViewModel Create(string name, string responsible = "Admin")
        {
            // Opens the create page for the type; the model it renders is the one posted back
            // below.
            var model = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceCreate(_typeId)).Model;
            // Writes the name into the model's Name field value, as a filled form would.
            Name(model).FieldValue.StringValue = name;
            // The test data makes the type's text field Responsible mandatory.
            model.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Single(f => f.Field.InternalName == "Responsible").FieldValue.StringValue = responsible;
            // Saved on a new controller; the answer's last notification must be a success,
            // otherwise Create fails the test.
            var saved = Assert.IsType<JsonResult>(NewController<MetadataController>().MetadataInstanceAction(model)).Value;
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(saved, "Notifications").Last().Type);
            return model;
        }

        [Fact]
        public async Task An_item_made_on_the_create_page_opens_with_its_value()
        {
            var create = Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceCreate(_typeId));
            var html = await ViewRenderingTests.Render(_httpContext, "AdvancedModule", "Metadata", create.ViewName, create.Model);
            // Keeps the HTML from the save form's id onward, so the checks only look at that form
            // and what follows it.
            var form = html.Substring(html.IndexOf("id=\"save-metadata-instance\"", StringComparison.Ordinal));
            // A new item renders its Id as an empty hidden input, which is how a post is told
            // apart from an edit.
            Assert.Contains("<input type=\"hidden\" name=\"Id\" />", form);
            Assert.Contains($"name=\"DomainId\" type=\"hidden\" value=\"{((MetadataInstanceActionViewModel)create.Model).DomainId}\"", form);
            // The input name is the indexed path model binding reads back into the same field
            // value on post.
            Assert.Contains("name=\"FieldValuesInfos.FieldCategories[0].FieldsAndValues[0].FieldValue.StringValue\"", form);

            var name = "Customer " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var created = Create(name);

            // Opens the saved item's page with its id; the other arguments are the defaults this
            // call takes.
            var page = Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceAction(created.Id.Value, null, 0, 0, false, 0));
            var opened = (MetadataInstanceActionViewModel)page.Model;
            Assert.Equal(name, Name(opened).FieldValue.StringValue);
            Assert.Equal(name, opened.MainLabel);
        }

        [Fact]
        public void A_duplicated_item_is_saved_as_a_copy_and_the_copy_can_be_deleted()
        {
            var original = Create("Orders " + Guid.NewGuid().ToString("N").Substring(0, 6));

            // DuplicateMetadata returns a copy of the item's form flagged ToDuplicate, not yet
            // saved.
            var duplicate = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(NewController<MetadataController>().DuplicateMetadata(original.Id.Value)).Model;
            Assert.True(duplicate.ToDuplicate);
            // Posting the flagged form saves a new item, and the model then carries the new id
            // compared below.
            NewController<MetadataController>().MetadataInstanceAction(duplicate);
            Assert.NotEqual(original.Id, duplicate.Id);
            // The copy's label starts with the original name but may carry more, so StartsWith and
            // not Equal.
            Assert.StartsWith(Name(original).FieldValue.StringValue, _metadataInstances.GetById(duplicate.Id.Value, true).GetMainLabel());

            NewController<MetadataController>().MetadataInstanceDelete(duplicate.Id.Value, false);

            // Read from the database, so the copy's deletion and the original's survival are the
            // stored state.
            Assert.True(_metadataInstances.GetByIdFromDataBase(duplicate.Id.Value).IsDeleted);
            Assert.False(_metadataInstances.GetByIdFromDataBase(original.Id.Value).IsDeleted);
        }

        [Fact]
        public void Saving_a_second_item_of_the_same_name_answers_the_first_one_with_its_name()
        {
            var first = Create("Products " + Guid.NewGuid().ToString("N").Substring(0, 6));
            var second = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceCreate(_typeId)).Model;
            // A second create form under the first item's exact name, with the mandatory
            // Responsible value set.
            Name(second).FieldValue.StringValue = Name(first).FieldValue.StringValue;
            second.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Single(f => f.Field.InternalName == "Responsible").FieldValue.StringValue = "Admin";

            // Instead of saving, the action answers a partial view listing the item that already
            // bears the name.
            var answer = Assert.IsType<PartialViewResult>(NewController<MetadataController>().MetadataInstanceAction(second));

            var duplicate = Assert.Single(((DuplicateMetadataListModel)answer.Model).Duplicates);
            Assert.Equal(first.Id, duplicate.Id);
            Assert.Equal(Name(first).FieldValue.StringValue, duplicate.MainLabel);
        }

        [Fact]
        public void A_favourite_is_announced_with_the_items_name_and_an_edit_is_in_its_history()
        {
            var item = Create("Accounts " + Guid.NewGuid().ToString("N").Substring(0, 6));
            var name = Name(item).FieldValue.StringValue;

            var added = Assert.IsType<JsonResult>(NewController<FavoriteController>().AddMetadataToFavorites(item.Id.Value)).Value;
            // The favourites notice names the item inside double quotes, such as "Accounts
            // 1a2b3c".
            Assert.Contains($"\"{name}\"", Assert.Single((IList<UserNotification>)added).Message);

            var opened = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceAction(item.Id.Value, null, 0, 0, false, 0)).Model;
            // Renaming the item makes its former name a history entry.
            Name(opened).FieldValue.StringValue = name + " (renamed)";
            NewController<MetadataController>().MetadataInstanceAction(opened);

            var history = (CalreVik.Front.UI.Areas.Common.Models.MetaHistories.HistoryModel)Assert.IsType<JsonResult>(NewController<HistoryController>().History(item.Id.Value)).Value;
            // The history is flattened from items to authors to field values, then searched for
            // the former name.
            Assert.Contains(history.MetadataHistories.SelectMany(h => h.AuthorHistories).SelectMany(a => a.FieldsAndFieldValuesHistoriesModels), f => f.FieldValue == name);
        }

        [Fact]
        public void The_favourites_mail_job_mails_the_follower_of_a_changed_item()
        {
            var item = Create("Orders " + Guid.NewGuid().ToString("N").Substring(0, 6));
            NewController<FavoriteController>().AddMetadataToFavorites(item.Id.Value);
            var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
            // The portal's absolute url setting is fetched, given a value and saved, since the
            // job's mails are built with it.
            var siteUrl = settings.GetByKey("App_Portal_AbsoluteUrl");
            siteUrl.SetValue("http://calrevik.example");
            settings.Save(siteUrl);

            // One update event for the item, as the job would receive it.
            var changed = new KeyValuePair<MetadataEventType, CalreVik.BLL.Core.Entities.Meta.MetadataInstance>(MetadataEventType.MetadataUpdated, _metadataInstances.GetById(item.Id.Value, false));

            // SendNotificationsToUsers returns true only when the follower's mail went out, as
            // asserted.
            Assert.True(_httpContext.RequestServices.GetRequiredService<IFavoriteManager>().SendNotificationsToUsers(new[] { changed }, false));
        }

        [Fact]
        public void The_favourites_mail_closes_the_link_of_a_block_title_before_the_blocks_rows()
        {
            // Built only for its side effect: DependencyLocator is pointed at the request's scope
            // before the mail is made.
            NewController<FavoriteController>();
            // A title block labelled Orders with a link, and under MetadataAdded one row for an
            // item that was added.
            var block = new BlockMailModel { ParentRowMail = new RowMailModel { RowLabel = "Orders", RowUrl = "http://calrevik.example/orders" }, Icon = "" };
            block.UnderlyingMetadata[MetadataEventType.MetadataAdded] = new List<RowMailModel> { new RowMailModel { RowLabel = "Order 7", RowUrl = "http://calrevik.example/order7" } };
            var model = new MailModel { Body = new BodyMailModel() };
            model.Body.ParentOrSourceBlockModels["Orders"] = block;

            // CreateEmail is called on the concrete FavoriteMailService, so the request's
            // IFavoriteMailService must be that class.
            var body = ((FavoriteMailService)_httpContext.RequestServices.GetRequiredService<IFavoriteMailService>())
                .CreateEmail(_backEnd.Container.Resolve<IUserService>().GetByLogin("Admin"), "FavoritesEmail", model);

            // The title's anchor is closed right after its label, before the block's rows are
            // written.
            Assert.Contains("'http://calrevik.example/orders'>Orders</a>", body);
        }

        [Fact]
        public void An_item_ticked_in_its_grid_is_exported_to_a_file_that_holds_it()
        {
            var item = Create("Invoices " + Guid.NewGuid().ToString("N").Substring(0, 6));
            var exports = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Export.IExportFileService>();
            // The export ids that exist before, so the one made by this call can be found
            // afterwards.
            var before = exports.GetAll().Select(e => e.Id).ToList();

            // A CSV export of only the ticked item, with all its fields, from the advanced
            // module's grid.
            var answer = Assert.IsType<JsonResult>(NewController<ExportController>().ExportFile(new CalreVik.Front.UI.Areas.Common.Models.Export.ExportParameterViewModel
            {
                OriginEntityId = _typeId, ExportContextKey = "AdvancedModuleGrid", ExportEntityKey = "MetadataList", ExportType = CalreVik.Framework.Export.ExportTypeEnum.Csv,
                ExportSelectedMetadata = true, MetadataIds = new List<long> { item.Id.Value }, ExtractAllFields = true
            })).Value;

            // The names the export pop-in reads: the result, and the notice it shows.
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<string>(answer, "Result"));
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<UserNotification>(answer, "Notification").Type);
            // Single assumes no other export is made while this test runs.
            var made = exports.GetAll().Single(e => !before.Contains(e.Id));
            // The export's path is rebuilt from its file name and the user who made it, as the
            // download link does.
            var path = _httpContext.RequestServices.GetRequiredService<CalreVik.Front.BLL.Export.IExportFilePathService>().GetFilePathFromFilename(made.Filename, made.CreationUserId.Value);
            var file = Assert.IsType<FileStreamResult>(NewController<ExportController>().DownloadExportFile(path));
            // The CSV is read whole and must contain the item's name.
            Assert.Contains(Name(item).FieldValue.StringValue, new System.IO.StreamReader(file.FileStream).ReadToEnd());
            // The start page's My exports widget lists the finished export.
            var widget = (CalreVik.Front.UI.Models.Widgets.MyExports.WidgetMyExportsModel)Assert.IsType<PartialViewResult>(NewController<CalreVik.Front.UI.Controllers.Widgets.WidgetController>().LoadWidgetExportsForUser()).Model;
            Assert.Contains(widget.MyExports, e => e.ExportFileId == made.Id);
        }

        [Fact]
        public void The_columns_saved_for_a_type_are_the_ones_its_grid_reset_reads_back()
        {
            // The grid options are stored as given; the read back below must return this exact
            // string.
            var columns = "{\"ColumnsDisplayed\":[{\"Field\":\"Name\",\"Width\":\"120px\"}]}";

            NewController<ProfileUserController>().SaveUSerGridOption(_typeId, columns);

            Assert.Equal(columns, Assert.IsType<JsonResult>(NewController<ProfileUserController>().LoadUserGridOption(_typeId)).Value);
        }

        [Fact]
        public void Saving_the_columns_of_a_type_keeps_the_ones_saved_for_a_domain()
        {
            var container = _backEnd.Container;
            var adminId = container.Resolve<IUserService>().GetByLogin("Admin").Id.Value;
            // The first domain in GetAll order; options saved for it must survive a save for the
            // type as a whole.
            var domainId = container.Resolve<IDomainService>().GetAll().First().Id.Value;
            var domainColumns = "{\"ColumnsDisplayed\":[{\"Field\":\"Name\",\"Width\":\"80px\"}]}";
            // Stored directly through the service for the admin, the type, the English language
            // and that domain.
            container.Resolve<CalreVik.BLL.Services.UserGridOptions.IUserGridOptionManagementService>().Save(_typeId, adminId, domainColumns,
                container.Resolve<CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService>().GetByISO("en").Id.Value, domainId);

            // The controller saves options for the type without a domain, here with an empty
            // column list.
            NewController<ProfileUserController>().SaveUSerGridOption(_typeId, "{\"ColumnsDisplayed\":[]}");

            // The domain's row must be untouched; if it was removed ?. gives null and the Equal
            // fails.
            Assert.Equal(domainColumns, container.Resolve<IUserGridOptionService>().GetByMetadataTypeIdUserIdAndDomainId(_typeId, adminId, domainId)?.Parameters);
        }

        [Fact]
        public void An_item_ticked_in_its_grid_may_be_deleted_and_goes_to_the_recycle_bin()
        {
            var item = Create("Payments " + Guid.NewGuid().ToString("N").Substring(0, 6));

            // Take 1000 so the new item is on the first page even in a crowded shared database.
            var rows = PersonalSpace.PersonalSpaceControllersTests.Member<List<MetadataInstanceListGridServerViewModel>>(Assert.IsType<JsonResult>(
                NewController<MetadataGridController>().GetMetadataInstancesListServer(_typeId, null, new CalreVik.DAL.Criteria.FilterDTO { Take = 1000 })).Value, "Results");
            // Single throws if the item is not in the grid's rows.
            Assert.True(rows.Single(r => r.Id == item.Id).IsDeletable);
            var answer = Assert.IsType<JsonResult>(NewController<MetadataController>().MetadataInstancesDelete(new List<long> { item.Id.Value }, false)).Value;

            // Under the names the lists' scripts read: the notifications shown, and whether the portal menu is reloaded.
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "notifications").Single().Type);
            Assert.Equal(_backEnd.Container.Resolve<IMetadataTypeService>().GetById(_typeId).ShowInPortalMenu, PersonalSpace.PersonalSpaceControllersTests.Member<bool>(answer, "requirePortalRefresh"));

            // The list's deletion runs in the background.
            for (var wait = 0; wait < 100 && _metadataInstances.GetByIdFromDataBase(item.Id.Value).DeletionId == null; wait++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.NotNull(_metadataInstances.GetByIdFromDataBase(item.Id.Value).DeletionId);
        }

        [Fact]
        public void An_item_deleted_from_the_impact_analysis_panel_and_the_diagram_exported_are_answered_under_the_names_the_page_reads()
        {
            var item = Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6));

            // The properties panel's delete button reads the item's id and whether the portal menu is reloaded.
            var deleted = Assert.IsType<JsonResult>(NewController<CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers.ImpactAnalysisMetadataController>().MetadataInstanceDelete(item.Id.Value, false)).Value;
            Assert.Equal(item.Id, PersonalSpace.PersonalSpaceControllersTests.Member<CalreVik.BLL.Core.Entities.Meta.MetadataInstance>(deleted, "metadataInstance").Id);
            Assert.Equal(_backEnd.Container.Resolve<IMetadataTypeService>().GetById(_typeId).ShowInPortalMenu, PersonalSpace.PersonalSpaceControllersTests.Member<bool>(deleted, "requirePortalRefresh"));
            Assert.True(_metadataInstances.GetByIdFromDataBase(item.Id.Value).IsDeleted);

            // The SVG export saves the answer's content under its file name.
            var svg = Assert.IsType<JsonResult>(NewController<CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers.ImpactAnalysisController>()
                .GetSvgDiagram("<svg xmlns=\"http://www.w3.org/2000/svg\"><rect width=\"10\" height=\"10\"/></svg>", "Ledger")).Value;
            Assert.StartsWith("<svg", PersonalSpace.PersonalSpaceControllersTests.Member<string>(svg, "content"));
            Assert.Contains("Ledger - ", PersonalSpace.PersonalSpaceControllersTests.Member<string>(svg, "content"));
            // The file name is diagram_, eight digits, then .svg; the pattern fixes its whole
            // form.
            Assert.Matches(@"^diagram_\d{8}\.svg$", PersonalSpace.PersonalSpaceControllersTests.Member<string>(svg, "filename"));
        }

        [Fact]
        public void A_link_deleted_from_an_items_association_grid_is_answered_with_the_notices_the_grid_shows()
        {
            // Reloaded through the service with its type, since the definition search below needs
            // both types.
            var first = _metadataInstances.GetById(Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var second = _metadataInstances.GetById(Create("Journal " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            // Both items are of the same type, so this is the definition linking that type to
            // itself.
            var definition = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.DefinitionSearch.IAssociationDefinitionSearchService>().GetSourceTargetAssociationDefinitionFor(first.MetadataType, second.MetadataType);
            // The link is saved with the termination of the definition's first element, and the id
            // of the new association returned.
            var link = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.AssociationInstanceManagement.IAssociationInstanceManagementService>()
                .SaveWithoutFieldValues(definition, first, second, definition.ElementDefinitions.First().AssociationLinkTerminationId.Value, 1).AssociationInstanceId.Value;

            // Deleting the link from the grid answers one success notification under
            // "notifications".
            var answer = Assert.IsType<JsonResult>(NewController<AssociationController>().DeleteAssociatedMetadataList(new List<long> { link })).Value;

            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "notifications").Single().Type);
            Assert.True(_backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetById(link, true).IsDeleted);
        }

        [Fact]
        public async Task A_link_is_deleted_from_its_edit_page_and_from_the_items_association_grid_by_posts_with_the_antiforgery_token()
        {
            var first = _metadataInstances.GetById(Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            // Two links from the same item: the first is deleted from its edit page, the second
            // from the item's grid.
            var links = new[] { "Journal ", "Invoice " }.Select(name =>
            {
                var second = _metadataInstances.GetById(Create(name + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
                var definition = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.DefinitionSearch.IAssociationDefinitionSearchService>().GetSourceTargetAssociationDefinitionFor(first.MetadataType, second.MetadataType);
                return _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.AssociationInstanceManagement.IAssociationInstanceManagementService>()
                    .SaveWithoutFieldValues(definition, first, second, definition.ElementDefinitions.First().AssociationLinkTerminationId.Value, 1).AssociationInstanceId.Value;
            }).ToList();
            var associations = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>();

            // The edit page's delete is a form posting the link with the page's token.
            var edit = Assert.IsType<ViewResult>(NewController<AssociationController>().AssociationInstanceAction(first.Id.Value, links[0], _typeId, null, 0, 0));
            var html = await ViewRenderingTests.Render(_httpContext, "AdvancedModule", "Association", edit.ViewName, edit.Model);
            // The delete button's label comes from translations and is HTML-encoded in the page,
            // so it is encoded the same way before the search.
            var label = _backEnd.Container.Resolve<CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider>().GetLabel("Generic.Labels", "deleteButton");
            var button = html.IndexOf("<button type=\"submit\">" + System.Text.Encodings.Web.HtmlEncoder.Default.Encode(label) + "</button>", StringComparison.Ordinal);
            Assert.True(button >= 0, "no delete button on the edit page");
            // The delete form is cut from the last <form before the button to the next </form>
            // after it; with the button at 900, a <form at 700 and </form> at 1000, it is the 300
            // characters from 700.
            var form = html.Substring(html.LastIndexOf("<form", button, StringComparison.Ordinal), html.IndexOf("</form>", button, StringComparison.Ordinal) - html.LastIndexOf("<form", button, StringComparison.Ordinal));
            Assert.Contains("method=\"post\"", form);
            Assert.Matches("<input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"[^\"]+\"", form);
            // PostWithPageToken posts the given fields with the form's token to the delete action
            // and returns the post once its antiforgery check passes.
            var post = await AdministrationViewsTests.PostWithPageToken(_httpContext, form, typeof(AssociationController).GetMethod(nameof(AssociationController.AssociationInstanceDelete)),
                $"id={links[0]}&initialMetadataInstanceId={first.Id}");
            // The ids are read back from the posted form, so the action deletes what the page
            // would really send.
            var redirect = Assert.IsType<RedirectToActionResult>(NewController<AssociationController>().AssociationInstanceDelete(long.Parse(post.Request.Form["id"]), long.Parse(post.Request.Form["initialMetadataInstanceId"])));
            // The delete sends the user back to the item's page under the route value "id".
            Assert.Equal(("MetadataInstanceAction", first.Id), (redirect.ActionName, (long?)redirect.RouteValues["id"]));
            Assert.True(associations.GetById(links[0], true).IsDeleted);

            // The grid's confirmation posts the ticked links with the token the page holds.
            var grid = Assert.IsType<PartialViewResult>(NewController<AssociationController>().GetAssociationForMetadata(first.Id.Value));
            // Rendered as a partial, not a main page, as the grid is loaded into the item's page.
            var script = await ViewRenderingTests.Render(_httpContext, "AdvancedModule", "Association", grid.ViewName, grid.Model, isMainPage: false);
            Assert.Contains("var request = { selectedItems: items, __RequestVerificationToken: $(\"input[name=__RequestVerificationToken]\").val() };",
                script.Substring(script.IndexOf("function ConfirmDeleteAssociatedMetadataInstances(", StringComparison.Ordinal)));
            // The token comes from the edit page's HTML; selectedItems%5B%5D is the encoded key
            // selectedItems[], which jQuery gives array items.
            post = await AdministrationViewsTests.PostWithPageToken(_httpContext, html, typeof(AssociationController).GetMethod(nameof(AssociationController.DeleteAssociatedMetadataList)),
                $"selectedItems%5B%5D={links[1]}");
            // Each posted value is parsed to a long, as model binding would for the action's list.
            var answer = Assert.IsType<JsonResult>(NewController<AssociationController>().DeleteAssociatedMetadataList(post.Request.Form["selectedItems[]"].Select(long.Parse).ToList())).Value;
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "notifications").Single().Type);
            Assert.True(associations.GetById(links[1], true).IsDeleted);
        }

        [Fact]
        public void A_link_left_without_its_source_side_still_loads_its_tracking_details_on_its_page()
        {
            var source = _metadataInstances.GetById(Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var item = _metadataInstances.GetById(Create("Journal " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var definition = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.DefinitionSearch.IAssociationDefinitionSearchService>().GetSourceTargetAssociationDefinitionFor(source.MetadataType, item.MetadataType);
            var link = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.AssociationInstanceManagement.IAssociationInstanceManagementService>()
                .SaveWithoutFieldValues(definition, source, item, definition.ElementDefinitions.Single(e => e.AssociationLinkTermination.InternalName == "Target").AssociationLinkTerminationId.Value, 1).AssociationInstanceId.Value;
            var services = _httpContext.RequestServices;
            var association = services.GetRequiredService<CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService>().GetById(link, true, true);
            // Dropping the source-side elements from the loaded link leaves it without its source,
            // the case the model must load.
            association.InstanceElements.RemoveAll(e => e.ElementDefinition.IsParentOrSource);
            // The definition's structure with its field details, as the page's action loads it.
            var structure = services.GetRequiredService<CalreVik.BLL.Services.Associations.Structure.IAssociationDefinitionStructureService>().GetAssociationDefinitionStructure(
                new CalreVik.BLL.Services.Associations.Structure.AssociationDefinitionStructureParameters(association.AssociationDefinition, loadFieldDetails: true));
            // The model is built and loaded by hand from the request's services, not through a
            // controller action.
            var model = new CalreVik.Front.UI.Areas.Common.Models.Associations.AssociationInstanceActionViewModel(services.GetRequiredService<CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator>(),
                services.GetRequiredService<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>(), services.GetRequiredService<IHttpContextAccessor>());

            model.Load(association, structure, services.GetRequiredService<CalreVik.BLL.Core.Authentication.ITranslationContext>(), services.GetRequiredService<IUserService>(),
                services.GetRequiredService<CalreVik.Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider>().GetNavigationRights(), _metadataInstances,
                services.GetRequiredService<IMetadataUrlProvider>(), services.GetRequiredService<CalreVik.BLL.Services.Workflows.UpdateWorkflow.IUpdateWorkflowService>(), MetadataConsultationModes.AdvancedModule);

            // The tracking details must be loaded even though the source side is gone.
            Assert.NotNull(model.TrackingDetails.CreationTime);
        }

        [Fact]
        public void A_second_hierarchy_search_of_the_same_service_keeps_to_the_domains_of_its_own_criteria()
        {
            var source = _metadataInstances.GetById(Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var item = _metadataInstances.GetById(Create("Journal " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var definition = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.DefinitionSearch.IAssociationDefinitionSearchService>().GetSourceTargetAssociationDefinitionFor(source.MetadataType, item.MetadataType);
            _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.AssociationInstanceManagement.IAssociationInstanceManagementService>()
                .SaveWithoutFieldValues(definition, source, item, definition.ElementDefinitions.Single(e => e.AssociationLinkTermination.InternalName == "Target").AssociationLinkTerminationId.Value, 1);
            // The item's domain, and any other one; First throws if the database has a single
            // domain.
            var itemsDomain = item.GetDomainId().Value;
            var otherDomain = _backEnd.Container.Resolve<IDomainService>().GetAll().First(d => d.Id != itemsDomain).Id.Value;
            // One service instance is used for both searches below.
            var hierarchy = _backEnd.Container.Resolve<CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy.IMetadataInstanceHierarchyService>();
            // Criteria limited to one domain and to links one level deep.
            CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy.MetadataInstanceHierarchyCriteria Within(long domainId) => new() { Domains = new List<long> { domainId }, MaxDeepness = 1 };

            // The search in the other domain runs first on the same instance, so a second search
            // that kept these domains would find no subnode.
            Assert.Empty(hierarchy.GetHierarchyForMetadataInstance(Within(otherDomain), source).Subnodes);
            Assert.Equal(item.Id, Assert.Single(hierarchy.GetHierarchyForMetadataInstance(Within(itemsDomain), source).Subnodes).MetadataInstance.Id);
        }

        [Fact]
        public void Restoring_an_item_that_is_not_in_the_recycle_bin_is_answered_with_the_restore_error_under_its_name()
        {
            var name = "Budget " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var item = Create(name);

            var answer = Assert.IsType<JsonResult>(NewController<CalreVik.Front.UI.Areas.Organization.Controllers.RecycleBinController>().RestoreMetadata(new List<long> { item.Id.Value }, false)).Value;

            var notice = Assert.Single(PersonalSpace.PersonalSpaceControllersTests.Member<List<UserNotification>>(answer, "notifications"));
            Assert.Equal(("error", name), (notice.Type, notice.NameEntity));
        }

        [Fact]
        public void A_direct_subscriber_of_an_item_is_notified_when_another_user_subscribes_to_its_source()
        {
            var source = _metadataInstances.GetById(Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var item = _metadataInstances.GetById(Create("Journal " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, false, true);
            var definition = _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.DefinitionSearch.IAssociationDefinitionSearchService>().GetSourceTargetAssociationDefinitionFor(source.MetadataType, item.MetadataType);
            _backEnd.Container.Resolve<CalreVik.BLL.Services.Associations.AssociationInstanceManagement.IAssociationInstanceManagementService>()
                .SaveWithoutFieldValues(definition, source, item, definition.ElementDefinitions.Single(e => e.AssociationLinkTermination.InternalName == "Target").AssociationLinkTerminationId.Value, 1);
            // The first two users in GetAll order; the test needs at least two.
            var users = _backEnd.Container.Resolve<IUserService>().GetAll().Take(2).Select(u => u.Id.Value).ToList();
            // The first user follows the source as a parent item, the second follows the item
            // directly.
            _backEnd.Container.Resolve<IMetadataSubscriptionService>().SaveList(new List<CalreVik.BLL.Core.Entities.Meta.MetadataSubscription>
            {
                new() { UserId = users[0], MetadataId = source.Id, IsParentMetadata = true },
                new() { UserId = users[1], MetadataId = item.Id }
            });

            // Resolved from the request's lifetime scope, like the other request services of this
            // context.
            var notified = ((AutofacServiceProvider)_httpContext.RequestServices).LifetimeScope.Resolve<CalreVik.BLL.Services.Meta.Subscription.ISubscriptionManager>()
                .GetMetadataWithSubscriptionGroupingByUser(new[] { KeyValuePair.Create(CalreVik.BLL.Services.Meta.Subscription.MetadataEventType.MetadataUpdated, item) });

            // Both users must be notified; ordering the keys by their place in users makes the
            // check ignore the grouping order.
            Assert.Equal(users, notified.Select(g => g.Key).OrderBy(id => users.IndexOf(id)));
        }

        [Fact]
        public void Unsubscribing_takes_off_the_signed_in_users_subscription_and_leaves_another_users_one()
        {
            var item = Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value;
            var subscriptions = _backEnd.Container.Resolve<IMetadataSubscriptionService>();
            // Subscribes the admin; the answer's model carries the new subscription's id.
            var own = ((SubscriptionActionViewModel)Assert.IsType<JsonResult>(NewController<MetadataSubscriptionController>()
                .SubscribeMetadata(new SubscriptionActionViewModel { MetadataId = item })).Value).Id.Value;
            // Any user whose login is not Admin; First throws if the admin is the only user.
            var otherUser = _backEnd.Container.Resolve<IUserService>().GetAll().First(u => u.Login != "Admin").Id.Value;
            var others = new CalreVik.BLL.Core.Entities.Meta.MetadataSubscription { UserId = otherUser, MetadataId = item };
            subscriptions.SaveList(new List<CalreVik.BLL.Core.Entities.Meta.MetadataSubscription> { others });

            // The admin tries to remove another user's subscription, which is refused with an
            // error.
            var refused = (List<UserNotification>)Assert.IsType<JsonResult>(NewController<MetadataSubscriptionController>().UnsubscribeMetadata(others.Id.Value)).Value;
            var done = (List<UserNotification>)Assert.IsType<JsonResult>(NewController<MetadataSubscriptionController>().UnsubscribeMetadata(own)).Value;

            Assert.Equal("error", refused.Single().Type);
            Assert.Equal("success", done.Single().Type);
            // After both calls only the other user's subscription on the item is left.
            Assert.Equal(new[] { otherUser }, subscriptions.GetForUser(otherUser).Concat(subscriptions.GetForUser(_backEnd.Container.Resolve<IUserService>().GetByLogin("Admin").Id.Value))
                .Where(s => s.MetadataId == item).Select(s => s.UserId.Value));
        }

        [Fact]
        public async Task The_subscription_buttons_post_the_unsubscribe_with_the_antiforgery_token_they_render()
        {
            var item = Create("Ledger " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value;
            var own = ((SubscriptionActionViewModel)Assert.IsType<JsonResult>(NewController<MetadataSubscriptionController>()
                .SubscribeMetadata(new SubscriptionActionViewModel { MetadataId = item })).Value).Id.Value;

            // Renders the subscription buttons partial for the admin's subscription, not as a main
            // page.
            var html = await ViewRenderingTests.Render(_httpContext, "Common", "MetadataSubscription", "~/Areas/Common/Views/MetadataSubscription/_SubscriptionAction.cshtml",
                new SubscriptionActionViewModel { MetadataId = item, Id = own, IsMetadataFunctional = true }, false);

            // The unsubscribe script posts the id with the token the buttons hold, as jQuery sends an object.
            var script = html.Substring(html.IndexOf("function Unsubscribe()", StringComparison.Ordinal));
            Assert.Contains("type: \"POST\"", script);
            Assert.Contains("data: { subscribeId: subscriptionId, __RequestVerificationToken: $(\"input[name=__RequestVerificationToken]\").val() }", script);
            // Group 1 is the token value the page rendered in its hidden input.
            var token = System.Text.RegularExpressions.Regex.Match(html, "<input name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            // A separate request on the same services, carrying only what a browser would post.
            var post = new DefaultHttpContext { RequestServices = _httpContext.RequestServices };
            post.Request.Method = "POST";
            post.Request.ContentType = "application/x-www-form-urlencoded";
            // The first Set-Cookie header up to its first semicolon, the name=value pair the
            // rendering set, is sent back as the request cookie.
            post.Request.Headers.Cookie = _httpContext.Response.Headers.SetCookie.ToString().Split(';')[0];
            // The form body holds the subscription id and the escaped token, as jQuery sends an
            // object.
            post.Request.Body = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes($"subscribeId={own}&__RequestVerificationToken={Uri.EscapeDataString(token)}"));
            // The action's own antiforgery check lets the post through.
            var check = (Microsoft.AspNetCore.Mvc.Filters.IAsyncAuthorizationFilter)System.Reflection.CustomAttributeExtensions.GetCustomAttribute<ValidateAntiForgeryTokenAttribute>(
                typeof(MetadataSubscriptionController).GetMethod(nameof(MetadataSubscriptionController.UnsubscribeMetadata))).CreateInstance(post.RequestServices);
            var authorization = new Microsoft.AspNetCore.Mvc.Filters.AuthorizationFilterContext(new ActionContext(post, new RouteData(), new ActionDescriptor()),
                new List<Microsoft.AspNetCore.Mvc.Filters.IFilterMetadata> { check });
            await check.OnAuthorizationAsync(authorization);
            // A null Result means the filter let the post through; a refusal would set a result.
            Assert.Null(authorization.Result);

            // The id is parsed from the post's form, so the unsubscribe uses what the page sent.
            var done = (List<UserNotification>)Assert.IsType<JsonResult>(NewController<MetadataSubscriptionController>().UnsubscribeMetadata(long.Parse(post.Request.Form["subscribeId"]))).Value;

            Assert.Equal("success", done.Single().Type);
        }

        [Fact]
        public void An_attached_file_is_downloaded_through_the_item_that_holds_it_and_refused_through_another()
        {
            var attachments = _httpContext.RequestServices.GetRequiredService<IMetadataFileAttachmentUpdateService>();
            // Stores the uploaded text file and returns the stored file's physical name.
            var stored = attachments.UpdateMetadataFileAttachment(new MemoryFile("minutes.txt", "text/plain", new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("Meeting minutes"))));
            // The stored physical name is put in the holder's Responsible field, which makes it
            // the field holding the attachment.
            var holder = Create("Minutes " + Guid.NewGuid().ToString("N").Substring(0, 6), stored.PhysicalFileName);
            var other = Create("Agenda " + Guid.NewGuid().ToString("N").Substring(0, 6));
            // The Responsible field's id is the one the download is asked for on both items.
            var fieldId = holder.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Single(f => f.Field.InternalName == "Responsible").Field.Id.Value;

            var file = Assert.IsType<FileStreamResult>(NewController<MetadataController>().DownloadAttachedFile(stored.PhysicalFileName, fieldId, holder.Id.Value));
            // The other item does not hold the file, so the download redirects to the Errors
            // controller's RightError page.
            var refused = Assert.IsType<RedirectToActionResult>(NewController<MetadataController>().DownloadAttachedFile(stored.PhysicalFileName, fieldId, other.Id.Value));

            Assert.Equal("minutes.txt", file.FileDownloadName);
            // The stream carries the file's original content.
            Assert.Equal("Meeting minutes", new System.IO.StreamReader(file.FileStream).ReadToEnd());
            Assert.Equal(("RightError", "Errors"), (refused.ActionName, refused.ControllerName));
        }

        [Fact]
        public void A_comment_of_an_items_tab_is_answered_edited_and_the_answer_deleted()
        {
            var item = Create("Budgets " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id;
            // Reads the first ten comments of the item and expects exactly one top-level comment.
            UserCommentViewModel Comment() => ((UserCommentsListViewModel)Assert.IsType<JsonResult>(NewController<UserCommentsController>().GetComments(item, null, 0, 10, null, false)).Value).Comments.Single();
            NewController<UserCommentsController>().SaveComment(new UserCommentPostViewModel { MetadataInstanceId = item, Content = "Yearly?" });
            var comment = Comment();

            // A ParentId makes the post an answer to the comment; the next post, with the
            // comment's Id, edits its content.
            NewController<UserCommentsController>().SaveComment(new UserCommentPostViewModel { MetadataInstanceId = item, ParentId = comment.Id, Content = "Monthly" });
            NewController<UserCommentsController>().SaveComment(new UserCommentPostViewModel { MetadataInstanceId = item, Id = comment.Id, Content = "Yearly or monthly?" });
            var answered = Comment();
            Assert.Contains("Yearly or monthly?", answered.Content);
            var answer = Assert.Single(answered.Responses);
            Assert.Contains("Monthly", answer.Content);

            // Deleting the answer leaves its parent comment, now with no responses.
            var deleted = (List<UserNotification>)Assert.IsType<JsonResult>(NewController<UserCommentsController>().UserCommentsDeletion(new List<long> { answer.Id.Value })).Value;
            Assert.Equal("success", deleted.Single().Type);
            Assert.Empty(Comment().Responses);
        }

        [Fact]
        public void A_tag_put_on_two_items_lists_both_on_the_tags_page()
        {
            var items = new[] { Create("Assets " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, Create("Debts " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value };
            // A unique tag name; the answer carries the new tag's id under "TagId".
            var tagId = PersonalSpace.PersonalSpaceControllersTests.Member<long?>(Assert.IsType<JsonResult>(
                NewController<TagController>().AddNewTag("balance" + Guid.NewGuid().ToString("N").Substring(0, 6))).Value, "TagId").Value;

            foreach (var item in items)
            {
                Assert.IsType<PartialViewResult>(NewController<TagController>().AddTagAssignment(tagId, item));
            }

            // The tags page uses the TagController of Front.UI.Controllers, not the one that added
            // the tag.
            var listed = (global::Kendo.Mvc.UI.DataSourceResult)NewController<CalreVik.Front.UI.Controllers.TagController>().GetMetadata(new global::Kendo.Mvc.UI.DataSourceRequest(), tagId).Value;
            // Both lists are sorted, so the check ignores the grid's order.
            Assert.Equal(items.OrderBy(i => i), listed.Data.Cast<CalreVik.Front.UI.Models.Tag.TaggedMetadataGridViewModel>().Select(m => m.Id).OrderBy(i => i));
        }

        [Fact]
        public void A_tag_taken_off_one_of_its_items_on_the_tags_page_lists_only_the_other_item_when_the_grid_reloads()
        {
            var items = new[] { Create("Assets " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, Create("Debts " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value };
            var tagId = PersonalSpace.PersonalSpaceControllersTests.Member<long?>(Assert.IsType<JsonResult>(
                NewController<TagController>().AddNewTag("balance" + Guid.NewGuid().ToString("N").Substring(0, 6))).Value, "TagId").Value;
            foreach (var item in items)
            {
                Assert.IsType<PartialViewResult>(NewController<TagController>().AddTagAssignment(tagId, item));
            }
            // The grid is loaded once before the deletion, as on the page; this first answer is
            // not checked.
            NewController<CalreVik.Front.UI.Controllers.TagController>().GetMetadata(new global::Kendo.Mvc.UI.DataSourceRequest(), tagId);

            // Takes the tag off the first item; the grid reloads below.
            var deleted = Assert.IsType<JsonResult>(NewController<CalreVik.Front.UI.Controllers.TagController>().DeleteTagAssignments(tagId, new List<long?> { items[0] })).Value;

            // This answer carries its notification under "notif".
            Assert.Equal("success", PersonalSpace.PersonalSpaceControllersTests.Member<UserNotification>(deleted, "notif").Type);
            var listed = (global::Kendo.Mvc.UI.DataSourceResult)NewController<CalreVik.Front.UI.Controllers.TagController>().GetMetadata(new global::Kendo.Mvc.UI.DataSourceRequest(), tagId).Value;
            Assert.Equal(new[] { items[1] }, listed.Data.Cast<CalreVik.Front.UI.Models.Tag.TaggedMetadataGridViewModel>().Select(m => m.Id));
        }

        [Fact]
        public void A_tag_grid_export_filtered_on_a_label_that_no_tagged_item_has_exports_nothing()
        {
            var items = new[] { Create("Assets " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value, Create("Debts " + Guid.NewGuid().ToString("N").Substring(0, 6)).Id.Value };
            var tagId = PersonalSpace.PersonalSpaceControllersTests.Member<long?>(Assert.IsType<JsonResult>(
                NewController<TagController>().AddNewTag("balance" + Guid.NewGuid().ToString("N").Substring(0, 6))).Value, "TagId").Value;
            foreach (var item in items)
            {
                Assert.IsType<PartialViewResult>(NewController<TagController>().AddTagAssignment(tagId, item));
            }
            // The tags page exports from the portal's domains: the admin's active one.
            var navigation = (CalreVik.BLL.Core.Authentication.SimpleNavigationContextManager)_httpContext.RequestServices.GetRequiredService<CalreVik.BLL.Core.Authentication.INavigationContextManager>();
            navigation.ActiveDomainsForPortal = new List<long> { navigation.ActiveDomain.Id.Value };
            // A label filter on "Liabilities", a value neither tagged item's label holds.
            var labelFilter = new CalreVik.Framework.Criteria.FilterCriteria.FilterCriteria { Field = "MetadataLabel", Operator = global::Kendo.Mvc.FilterOperator.IsContainedIn, Value = "Liabilities" };

            // A CSV export from the tags grid of the tag's items, with all fields, through the
            // filter above.
            var answer = Assert.IsType<JsonResult>(NewController<ExportController>().ExportFile(new CalreVik.Front.UI.Areas.Common.Models.Export.ExportParameterViewModel
            {
                OriginEntityId = tagId, ExportContextKey = "TagGrid", ExportEntityKey = "MetadataList", ExportType = CalreVik.Framework.Export.ExportTypeEnum.Csv, ExtractAllFields = true,
                FilterDTO = new CalreVik.DAL.Criteria.FilterDTO
                {
                    Filter = new CalreVik.Framework.Criteria.FilterCriteria.TelerikFilter
                    {
                        Filters = new List<CalreVik.Framework.Criteria.FilterCriteria.MultipleFilterCriteria>
                        {
                            new CalreVik.Framework.Criteria.FilterCriteria.MultipleFilterCriteria { Filters = new List<CalreVik.Framework.Criteria.FilterCriteria.FilterCriteria> { labelFilter } }
                        }
                    }
                }
            })).Value;

            // No tagged item matches, so nothing is exported and the pop-in warns of an empty export.
            Assert.Equal("warn", PersonalSpace.PersonalSpaceControllersTests.Member<string>(answer, "Result"));
        }
    }
}
