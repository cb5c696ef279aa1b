/*
 * Drives the impact-analysis, analysis-report, personal-space, organization and portal controllers
 * in-process against the seeded back end. AssociatedPair finds two live metadata joined by a
 * seeded association in one domain and signs the admin in on that domain. NewController then
 * builds each controller in a child Autofac scope that adds the front registrations, a
 * session-backed HttpContext and a URL helper. SaveImpactAnalysis stores studies through the
 * management service, so tests can check how listings, reports and deletions treat drafts and
 * published ones. The last test converts a small graph to the Vega model without the back end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using CalreVik.Front.UI.Areas.PersonalSpace.Controllers;
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis;
using CalreVik.Front.UI.Areas.Portal.Controllers;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.PersonalSpace;
using Kendo.Mvc.UI;
using Autofac.Extensions.DependencyInjection;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.DependencyInjection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace CalreVik.Tests.FrontUI.ImpactAnalysis
{
    /// <summary>
    /// Impact analysis, analysis report, the user's saved impact analyses and the portal's metadata page,
    /// called in-process on the seeded back end (with its example metadata and associations), as the
    /// seeded administrator signed in on the domain of the metadata looked at.
    /// </summary>
    [Collection("BackEnd")]
    public class ImpactAnalysisControllersTests
    {
        /// <summary>
        /// The shared back end keeps what earlier tests saved, so the assertions look for their own
        /// rows rather than exact counts.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ImpactAnalysisControllersTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        /// <summary>Both ends of a seeded association the admin may read, signed in on the first end's domain.</summary>
        private (MetadataInstance From, MetadataInstance To, SimpleNavigationContextManager Navigation) AssociatedPair(IContainer container)
        {
            var metadataInstances = container.Resolve<IMetadataInstanceService>();
            // Soft-deleted associations are passed over. Each end is then looked up by its
            // metadata id.
            foreach (var association in container.Resolve<IAssociationInstanceService>().GetAll().Where(a => !a.IsDeleted))
            {
                var ends = association.InstanceElements.Select(e => metadataInstances.GetById(e.MetadataId.Value, true)).ToList();
                // An association qualifies only with exactly two ends, both found and not deleted,
                // and both in the same domain. The controllers are called signed in on a single
                // domain.
                if (ends.Count != 2 || ends.Any(m => m == null || m.IsDeleted) || ends[0].GetDomainId() != ends[1].GetDomainId())
                {
                    continue;
                }
                var navigation = PersonalSpaceControllersTests.SignedInAdmin(container, ends[0].GetDomainId());
                // The active domain of the returned context is checked. When it is not the pair's
                // domain, the next association is tried instead of testing on the wrong domain.
                if (navigation.ActiveDomain.Id == ends[0].GetDomainId())
                {
                    return (ends[0], ends[1], navigation);
                }
            }
            // Reached only when no association passes the checks above, so every test using this
            // helper depends on the seed data.
            throw new InvalidOperationException("no seeded association between two metadata of one of the admin's domains");
        }

        /// <summary>The controller on the real back end, in a request that has a session.</summary>
        private static T NewController<T>(IContainer container, SimpleNavigationContextManager navigation) where T : Controller
        {
            // Controllers that touch the session would fail on a DefaultHttpContext with no
            // session feature. A DistributedSession over an in-memory cache is set as new, so it
            // starts empty.
            var httpContext = new DefaultHttpContext();
            httpContext.Features.Set<ISessionFeature>(new SessionFeature
            {
                Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())),
                    "impact-analysis-test", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true)
            });
            // A child scope per controller layers the front registrations over the back end's
            // container and leaves the shared container unchanged. Each controller gets its own
            // HttpContext and navigation context.
            var scope = container.BeginLifetimeScope(builder =>
            {
                builder.RegisterModule<GlobalBLLFrontModule>();
                builder.RegisterModule<WebResourcesModule>();
                builder.RegisterInstance(new HttpContextAccessor { HttpContext = httpContext }).As<IHttpContextAccessor>();
                builder.RegisterInstance(navigation).As<INavigationContextManager>();
                // One rights provider per scope, so each controller built here gets its own,
                // working from the navigation context registered above.
                builder.RegisterType<SimpleUserRightsProvider>().As<IActiveUserRightsProvider>().InstancePerLifetimeScope();
                builder.RegisterInstance<ITempDataDictionaryFactory>(new TempDataDictionaryFactory(new Administration.NoTempDataStore()));
                builder.RegisterInstance<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>(new Start.AccountControllerTests.WebRoot());
                // The web app's Startup registers UriGenerator over ASP.NET Core's link generator.
                builder.RegisterInstance(new ServiceCollection().AddLogging().AddRouting().BuildServiceProvider().GetRequiredService<LinkGenerator>());
                builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>();
            });
            // The scope becomes the request's RequestServices, so anything resolved from
            // HttpContext while an action runs comes from the same scope the controller was built
            // from.
            var services = new AutofacServiceProvider(scope);
            httpContext.RequestServices = services;
            var urlHelper = new UrlHelper(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()));
            // ActivatorUtilities fills the constructor from the scope. For
            // AnalysisReportController the URL helper is also handed in as an extra argument, to
            // match a parameter of its constructor.
            var controller = typeof(T) == typeof(AnalysisReportController)
                ? ActivatorUtilities.CreateInstance<T>(services, urlHelper)
                : ActivatorUtilities.CreateInstance<T>(services);
            // ActivatorUtilities does not set ControllerContext or Url. Actions that read
            // HttpContext or build links rely on the two lines here.
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext, RouteData = new RouteData() };
            controller.Url = urlHelper;
            return controller;
        }

        private static ImpactAnalysisInstance SaveImpactAnalysis(IContainer container, long metadataId, long userId, bool published)
        {
            // The description carries the first 8 hex digits of a GUID, so studies saved by
            // different tests in the shared database can be told apart.
            var impactAnalysis = new ImpactAnalysisInstance(container.Resolve<IMetadataInstanceService>())
            {
                MetadataInstanceId = metadataId,
                Description = "study " + Guid.NewGuid().ToString("N")[..8],
                IsPublished = published,
                ContentDataJson = "{}",
            };
            // Callers read Id from the returned instance, so the save must set it on this same
            // object.
            var result = container.Resolve<IImpactAnalysisManagementService>().SaveOrUpdate(impactAnalysis, userId);
            Assert.False(result.IsError);
            return impactAnalysis;
        }

        [Fact]
        public void The_impact_analysis_of_an_associated_metadata_holds_the_metadata_and_its_neighbour()
        {
            var container = _backEnd.Container;
            var (from, to, navigation) = AssociatedPair(container);
            // Every metadata type id is passed as the type filter, so no neighbour is left out
            // because of its type.
            var allTypeIds = container.Resolve<IMetadataTypeService>().GetAll().Select(t => t.Id.Value).ToList();

            var json = NewController<ImpactAnalysisController>(container, navigation)
                .GetNodesAndLinksDataGoJS(from.Id.Value, allTypeIds, null);

            // Under the names the page's script (IndexGoJS) reads.
            var nodes = PersonalSpaceControllersTests.Member<IEnumerable<GraphNodeModel>>(json.Value, "nodes").ToList();
            // Metadata nodes carry "M" followed by the metadata id, so both ends of the
            // association must appear among the nodes.
            Assert.Contains(nodes, n => n.Id == "M" + from.Id);
            Assert.Contains(nodes, n => n.Id == "M" + to.Id);
            Assert.NotEmpty(PersonalSpaceControllersTests.Member<IEnumerable<object>>(json.Value, "links"));
        }

        [Fact]
        public void The_analysis_report_page_shows_the_metadata_reported_on()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);

            var view = Assert.IsType<ViewResult>(NewController<AnalysisReportController>(container, navigation).GetAnalysisReport(from.Id, "breadcrumb"));

            // The page is rendered under the view name AnalysisReport. Its model holds the
            // requested metadata's id and main label.
            Assert.Equal("AnalysisReport", view.ViewName);
            var model = Assert.IsType<AnalysisReportViewModel>(view.Model);
            Assert.Equal(from.Id, model.Id);
            Assert.Equal(from.GetMainLabel(), model.MainLabel);
        }

        [Fact]
        public void The_report_of_a_saved_impact_analysis_lists_its_metadata_and_its_neighbour()
        {
            var container = _backEnd.Container;
            var (from, to, navigation) = AssociatedPair(container);
            SaveImpactAnalysis(container, from.Id.Value, navigation.UserId.Value, published: true);
            var controller = NewController<AnalysisReportController>(container, navigation);

            // As the report page asks for it on load, then its first tab (all results) as its list view reads it.
            var result = Assert.IsType<PartialViewResult>(controller.GetAnalysisReportResult(from.Id, "menu", null));
            var model = Assert.IsType<CalreVik.Front.UI.Models.Result.ElementResultViewModel>(result.Model);
            // The tab is built the way the page builds its first tab: the first group header with
            // IsForAll set, so the read covers all results rather than one group.
            var tab = new CalreVik.Front.UI.Models.Result.ElementResultTabItemViewModel { Header = model.GroupsOfMetadatas[0], IsForAll = true, GroupByFilterEnumId = model.GroupByFilterEnumId };
            // Only page 1 of 30 rows is read, so both ends must fall within the first 30 results.
            var list = (DataSourceResult)Assert.IsType<JsonResult>(controller.LoadContentForTabEndLessScrolling(new DataSourceRequest { Page = 1, PageSize = 30 }, tab)).Value;

            // Each row wraps a metadata instance, and only the ids of those instances are
            // compared.
            var listed = list.Data.Cast<RelatedMetadataFullTextViewModel>().Select(m => m.MetadataInstance.Id).ToList();
            Assert.Contains(from.Id, listed);
            Assert.Contains(to.Id, listed);
        }

        [Fact]
        public void The_users_saved_impact_analyses_are_listed_in_his_personal_space()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);
            // A draft, not published, still belongs to its owner and must appear in that owner's
            // personal-space list.
            var saved = SaveImpactAnalysis(container, from.Id.Value, navigation.UserId.Value, published: false);

            var json = Assert.IsType<JsonResult>(NewController<UserImpactAnalysisController>(container, navigation).GetAllImpactAnalysesForUser(new DataSourceRequest()));

            // Single with a predicate requires exactly one row for the saved id. That row then
            // shows the description, the metadata and the deletable flag.
            var row = Assert.Single(((DataSourceResult)json.Value).Data.Cast<UserImpactAnalysisGridItemViewModel>(), r => r.ImpactAnalysisInstanceId == saved.Id);
            Assert.Equal(saved.Description, row.ImpactAnalysisDecription);
            Assert.Equal(from.Id, row.MetadataInstanceId);
            Assert.True(row.IsDeletable);
        }

        [Fact]
        public void The_portal_metadata_page_carries_the_metadata_asked_for()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);

            var view = Assert.IsType<ViewResult>(NewController<PortalMetadataController>(container, navigation).RelatedMetadata(from.Id, "breadcrumb"));

            // The portal reuses the common metadata view by its full path, with a model built for
            // the requested id.
            Assert.Equal("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", view.ViewName);
            var model = Assert.IsType<MetadataInstanceActionViewModel>(view.Model);
            Assert.Equal(from.Id, model.Id);
        }

        [Fact]
        public void The_saved_analyses_of_a_metadata_list_the_published_ones_apart_from_the_users_drafts()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);
            // One draft and one published study of the same user and metadata. The published list
            // must hold only the published one, and the user's list only the draft, marked
            // ForUser.
            var draft = SaveImpactAnalysis(container, from.Id.Value, navigation.UserId.Value, published: false);
            var published = SaveImpactAnalysis(container, from.Id.Value, navigation.UserId.Value, published: true);

            var view = Assert.IsType<PartialViewResult>(NewController<ImpactAnalysisController>(container, navigation).GetListOfImpactAnalysisForMetadata(from.Id.Value));

            var model = Assert.IsType<LoadingImpactAnalysisInstancesViewModel>(view.Model);
            Assert.Contains(model.ImpactAnalysisInstancesPublished, i => i.Id == published.Id);
            Assert.DoesNotContain(model.ImpactAnalysisInstancesPublished, i => i.Id == draft.Id);
            Assert.Contains(model.ImpactAnalysisInstancesForUser, i => i.Id == draft.Id && i.ForUser);
            Assert.DoesNotContain(model.ImpactAnalysisInstancesForUser, i => i.Id == published.Id);
        }

        [Fact]
        public void Another_users_draft_is_not_deleted_from_the_personal_space()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);
            // Any user other than the signed-in admin; the seed data must hold at least one.
            var otherUserId = container.Resolve<IUserService>().GetAll().First(u => u.Id != navigation.UserId).Id.Value;
            var othersDraft = SaveImpactAnalysis(container, from.Id.Value, otherUserId, published: false);

            // The result of the delete is not checked. Only the stored state below decides the
            // test.
            NewController<UserImpactAnalysisController>(container, navigation).ImpactAnalysisInstancesDelete(new List<long> { othersDraft.Id.Value });

            // GetByIdsFromDataBase reads the stored row, so IsDeleted shows what the delete
            // actually did.
            Assert.False(container.Resolve<IImpactAnalysisService>().GetByIdsFromDataBase(new List<long> { othersDraft.Id.Value }).Single().IsDeleted);
        }

        [Fact]
        public void The_items_list_of_the_impact_analysis_answers_only_the_items_matching_the_typed_text()
        {
            var container = _backEnd.Container;
            // Signed in without naming a domain, so the items are read on the admin's active
            // domain.
            var navigation = PersonalSpaceControllersTests.SignedInAdmin(container);
            var typeId = container.Resolve<IMetadataTypeService>().GetByName("Informations").Id.Value;
            // A 6-hex-digit suffix keeps the two new item names unique across runs on the shared
            // database.
            var suffix = Guid.NewGuid().ToString("N")[..6];
            // Two items of the type made on the impact analysis' create page, as its form posts them; as in the program,
            // the view models resolve their services from the request's container.
            ImpactAnalysisMetadataController Controller()
            {
                var controller = NewController<ImpactAnalysisMetadataController>(container, navigation);
                // DependencyLocator is static. Each controller built here points it at that
                // controller's own scope before the action runs.
                DependencyLocator.SetContainer(((AutofacServiceProvider)controller.HttpContext.RequestServices).LifetimeScope);
                return controller;
            }
            long Create(string name)
            {
                // The create page's model is filled in and then posted back as it stands, as the
                // form would do. Name and Responsible are set on its flattened fields.
                var model = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(Controller().MetadataInstanceCreate(typeId)).Model;
                var fields = model.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).ToList();
                fields.Single(f => f.Field.InternalName == "Name").FieldValue.StringValue = name;
                // The test data makes the type's text field Responsible mandatory.
                fields.Single(f => f.Field.InternalName == "Responsible").FieldValue.StringValue = "Admin";
                // A redirect means the save passed validation. The posted model's Id then holds
                // the new item's id.
                Assert.IsType<RedirectToActionResult>(Controller().MetadataInstanceAction(model));
                return model.Id.Value;
            }
            var customers = Create("Customers " + suffix);
            var orders = Create("Orders " + suffix);
            // The items drop-down's read, with the text typed in its filter.
            List<ComboboxSuggestionImpactAnalysisViewModel> Read(string text) => ((IEnumerable<ComboboxSuggestionImpactAnalysisViewModel>)Assert.IsType<JsonResult>(
                Controller().GetMetadataInstanceList(new MetadataInstanceActionImpactAnalysisViewModel { IdDomain = navigation.ActiveDomain.Id.Value, IdMetadataType = typeId }, text)).Value).ToList();
            // With no text, the read answers the items of the type in the domain, the new Orders
            // item among them.
            Assert.Contains(Read(null), i => i.Value == orders);

            // "tomers " plus the suffix is found inside "Customers " plus the suffix and in no
            // other name. The filter therefore matches part of a name, and exactly one item comes
            // back.
            var item = Assert.Single(Read("tomers " + suffix));
            // Each suggestion pairs the item's id as Value with its name as Text.
            Assert.Equal((customers, "Customers " + suffix), (item.Value, item.Text));
        }

        [Fact]
        public void A_saved_analysis_deleted_from_the_personal_space_is_answered_with_the_message_and_type_its_page_shows()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);
            var draft = SaveImpactAnalysis(container, from.Id.Value, navigation.UserId.Value, published: false);

            var answer = Assert.IsType<JsonResult>(NewController<UserImpactAnalysisController>(container, navigation).ImpactAnalysisInstancesDelete(new List<long> { draft.Id.Value })).Value;

            // The message must equal the label the personal-space page shows, read from the same
            // translation provider under that page's category.
            Assert.Equal(container.Resolve<IUITranslationProvider>().GetLabel("UIPersonalSpaceUserImpactAnalysis", "DeleteSuccess"), PersonalSpaceControllersTests.Member<string>(answer, "resultMessage"));
            Assert.Equal("success", PersonalSpaceControllersTests.Member<string>(answer, "type"));
            Assert.True(container.Resolve<IImpactAnalysisService>().GetByIdsFromDataBase(new List<long> { draft.Id.Value }).Single().IsDeleted);
        }

        [Fact]
        public void A_saved_analysis_deleted_from_the_organization_page_is_answered_with_the_message_and_type_its_page_shows()
        {
            var container = _backEnd.Container;
            var (from, _, navigation) = AssociatedPair(container);
            var published = SaveImpactAnalysis(container, from.Id.Value, navigation.UserId.Value, published: true);

            // The organization page deletes a published study through its own controller. Its
            // answer has the same shape under its own label category.
            var answer = Assert.IsType<JsonResult>(NewController<CalreVik.Front.UI.Areas.Organization.Controllers.ImpactAnalysisManagementController>(container, navigation)
                .ImpactAnalysisInstancesDelete(new List<long> { published.Id.Value })).Value;

            Assert.Equal(container.Resolve<IUITranslationProvider>().GetLabel("UIOrganizationImpactAnalysisManagement", "DeleteSuccess"), PersonalSpaceControllersTests.Member<string>(answer, "resultMessage"));
            Assert.Equal("success", PersonalSpaceControllersTests.Member<string>(answer, "type"));
            Assert.True(container.Resolve<IImpactAnalysisService>().GetByIdsFromDataBase(new List<long> { published.Id.Value }).Single().IsDeleted);
        }

        [Fact]
        public void The_portal_metadata_page_without_a_metadata_is_not_shown()
        {
            var navigation = PersonalSpaceControllersTests.SignedInAdmin(_backEnd.Container);

            // With no metadata id, the page must not be rendered; any other kind of result passes.
            Assert.IsNotType<ViewResult>(NewController<PortalMetadataController>(_backEnd.Container, navigation).RelatedMetadata(null, null));
        }

        [Fact]
        public void A_graph_converted_to_the_vega_model_links_its_nodes_by_their_position()
        {
            // Two nodes, each with a string id, joined by one link that names them by those ids.
            var graph = new GraphModel
            {
                Nodes = new List<GraphNodeModel> { new GraphNodeModel { Id = "U1", Type = "User" }, new GraphNodeModel { Id = "R1", Type = "Role" } },
                Links = new List<GraphLinkModel> { new GraphLinkModel("U1", "R1") }
            };

            // The converter is used on its own, with no container or back end.
            var vega = new CalreVik.Front.BLL.Graph.Mapping.VegaGraphConverter().Get(graph);

            Assert.Equal(new long[] { 1, 1 }, vega.Nodes.Select(n => n.ElementId));
            var link = Assert.Single(vega.Links);
            // The Vega link refers to nodes by their position in the node list. U1 is at index 0
            // and R1 at index 1, so the U1 to R1 link becomes source 0, target 1.
            Assert.Equal((0L, 1L), (link.source, link.target));
        }
    }
}
