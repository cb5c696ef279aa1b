/*
 * Runs the data quality flow through the real MVC controllers on the shared seeded back end,
 * signed in as admin through an HttpContext built by the view rendering tests. NewController
 * points DependencyLocator at that context's lifetime scope, so the controllers and any code that
 * locates services statically share one request scope and one navigation context. Create makes
 * items through the metadata create page. Link and Campaign join an item, a control and a campaign
 * with the association definitions the search service finds, and Import pushes CSV text through
 * the association import service. The tests then read the results back through the data quality
 * view, the statistics, the association edit page and the campaign management grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.Statistics;
using CalreVik.Contracts.Constants.DataQuality;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.UI.Areas.AdvancedModule.Controllers;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.Organization.Controllers;
using CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;
using CalreVik.Front.UI.Models.Shared.Metadata.DataQuality;
using CalreVik.Tests.Database;
using CalreVik.Tests.FrontUI.Views;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.FrontUI.Common
{
    /// <summary>
    /// Data quality as the signed-in admin does it: an item, a control of it and a campaign of the control, readouts
    /// imported from a CSV or entered on the campaign's page, the item's data quality view, and the control's thresholds entered on
    /// the edit page of its link to the item.
    /// </summary>
    [Collection("BackEnd")]
    public class DataQualityControllersTests
    {
        /// <summary>
        /// One signed-in admin context per test instance; every controller made by NewController
        /// shares it and its lifetime scope.
        /// </summary>
        private readonly HttpContext _httpContext;
        private readonly IContainer _container;

        public DataQualityControllersTests(BackEndFixture backEnd)
        {
            // The extra registration adds UriGenerator to the scope the controllers resolve from.
            _httpContext = ViewRenderingTests.SignedInAdminHttpContext(backEnd, out _, builder => builder.RegisterType<CalreVik.Front.BLL.MVC.Navigation.UriGenerator>());
            _container = backEnd.Container;
        }

        private T NewController<T>() where T : Controller
        {
            // Repointed before every creation, so code that reaches for services through
            // DependencyLocator gets this test's scope whatever an earlier test set.
            DependencyLocator.SetContainer(((AutofacServiceProvider)_httpContext.RequestServices).LifetimeScope);
            var routeData = new RouteData();
            routeData.Routers.Add(new RouteCollection());
            // ActivatorUtilities fills the constructor parameters from the request services, so no
            // controller needs its dependencies listed by hand.
            var controller = ActivatorUtilities.CreateInstance<T>(_httpContext.RequestServices);
            controller.ControllerContext = new ControllerContext { HttpContext = _httpContext, RouteData = routeData };
            controller.Url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(new ActionContext(_httpContext, routeData, new ActionDescriptor()));
            return controller;
        }

        // An item of the type made on the create page.
        private MetadataInstance Create(string type, string name)
        {
            var typeId = _container.Resolve<IMetadataTypeService>().GetByName(type).Id.Value;
            // The create page builds the model with the type's fields; only Name is filled, and
            // Single throws if the type has no Name field or more than one.
            var model = (MetadataInstanceActionViewModel)Assert.IsType<ViewResult>(NewController<MetadataController>().MetadataInstanceCreate(typeId)).Model;
            model.FieldValuesInfos.FieldCategories.SelectMany(c => c.FieldsAndValues).Single(f => f.Field.InternalName == "Name").FieldValue.StringValue = name;
            // The post saves the item; model.Id is then expected to hold the new id, and Value
            // throws if it does not.
            NewController<MetadataController>().MetadataInstanceAction(model);
            // The item is read back as stored, with the MetadataType and MetadataTypeId that Link
            // and Campaign use.
            return _container.Resolve<IMetadataInstanceService>().GetById(model.Id.Value, false, true);
        }

        private long Link(AssociationDefinition definition, MetadataInstance initial, MetadataInstance other)
        {
            // Picks the definition element whose type is the other item's type; First throws if
            // none matches.
            var termination = definition.ElementDefinitions.First(e => e.MetadataTypeId == other.MetadataTypeId).AssociationLinkTerminationId.Value;
            return _container.Resolve<IAssociationInstanceManagementService>().SaveWithoutFieldValues(definition, initial, other, termination, 1).AssociationInstanceId.Value;
        }

        // An item, a control of the item and a campaign of the control, linked as their association blocks link them.
        private (MetadataInstance Item, MetadataInstance Control, MetadataInstance Campaign) Campaign()
        {
            // A six-character random suffix keeps the names unique, so imports that match rows by
            // name find only this test's items.
            var suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            var item = Create("ApplicationInformation", "Customer email " + suffix);
            var control = Create("Controls", "Email format " + suffix);
            var campaign = Create("Campaigns", "Campaign " + suffix);
            var definitions = _container.Resolve<IAssociationDefinitionSearchService>();
            // The control joins the item through a neutral association and the campaign joins the
            // control through a source-target one; the readout import later names all three.
            Link(definitions.GetNeutralAssociationDefinitionFor(control.MetadataType, item.MetadataType), control, item);
            Link(definitions.GetSourceTargetAssociationDefinitionFor(campaign.MetadataType, control.MetadataType), campaign, control);
            return (item, control, campaign);
        }

        private DataQualityViewModel ItemView(MetadataInstance item) =>
            (DataQualityViewModel)Assert.IsType<PartialViewResult>(NewController<DataQualityController>().GetDataQualityForMetadata(item.Id.Value)).Model;

        // A CSV file as the import pages hand it to their import service, with its columns named as their templates name them.
        private void Import(AssociationDefinition definition, string csv, string ancestry = null)
        {
            // The import runs in the controllers' scope, so it sees the signed-in admin's
            // language, domain and rights.
            var scope = ((AutofacServiceProvider)_httpContext.RequestServices).LifetimeScope;
            var navigation = scope.Resolve<INavigationContextManager>();
            var import = scope.Resolve<IAssociationCsvImportService>();
            import.AssociationDefinition = definition;
            import.TargetLanguage = navigation.ActiveLanguage;
            import.Domain = navigation.ActiveDomain;
            import.UserDomainRoleMetadataRights = scope.Resolve<IActiveUserRightsProvider>().GetNavigationRights().AllUserDomainRoleMetadataRights;
            import.ActingUser = navigation.User;
            // The UTF-8 preamble goes before the text bytes, so the stream starts with a byte
            // order mark.
            var content = new MemoryStream(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(csv)).ToArray());
            import.ImportFile(new MemoryFile("dq.csv", "text/csv", content), new FileParsingSettings(true, ';', '"', true, true, false, ancestry));
        }

        [Fact]
        public void Readouts_imported_on_two_dates_are_the_history_of_the_item_and_the_last_one_its_gauge_against_the_controls_thresholds()
        {
            var (item, control, campaign) = Campaign();
            var definitions = _container.Resolve<IAssociationDefinitionSearchService>();
            // The first import sets the control's thresholds on its link to the item: 80 as
            // threshold and 85 as optimum.
            Import(definitions.GetNeutralAssociationDefinitionFor(control.MetadataType, item.MetadataType),
                "Controls->Neutral_0->Name;ApplicationInformation->Neutral_1->Name;Association->ThresholdValue;Association->OptimumThresholdValue;Association->ThresholdType\n"
                + $"{control.GetMainLabel()};{item.GetMainLabel()};80;85;Au-dessus des seuils\n");
            // The second import loads two readouts for the same item, control and campaign, 72 and
            // then 88 on a later date, with the item's type id as ancestry.
            Import(definitions.FindDataQualityAssociationDefinitionForMetadataType(item.MetadataType).First(),
                "ApplicationInformation->Neutral_0->Name;Controls->Neutral_1->Name;Campaigns->Neutral_2->Name;Association->Comment;Association->QualityValue;Association->QualityDate\n"
                + $"{item.GetMainLabel()};{control.GetMainLabel()};{campaign.GetMainLabel()};;72;01/11/2026\n"
                + $"{item.GetMainLabel()};{control.GetMainLabel()};{campaign.GetMainLabel()};second run;88;01/12/2026\n",
                item.MetadataTypeId.ToString());

            var view = ItemView(item);
            // The sparkline holds both readouts in date order, earlier first.
            Assert.Equal(new[] { 72.0, 88.0 }, Assert.Single(view.SparkLineSets).Values);
            var gauge = Assert.Single(view.ArcGaugeSets);
            // The gauge shows only the later readout: 88 is above both the threshold 80 and the
            // optimum 85, and is rated Good.
            Assert.Equal((88, 80, 85, DataQualityStateEnum.Good), (gauge.Value, gauge.ThresholdValue, gauge.OptimumThresholdValue, gauge.QualityState));
        }

        [Fact]
        public void The_statistics_of_a_type_count_its_items_with_readouts_apart_from_the_items_without()
        {
            var (item, control, campaign) = Campaign();
            // A second campaign whose item gets no readout, so the type has items on both sides of
            // the count.
            Campaign();
            Import(_container.Resolve<IAssociationDefinitionSearchService>().FindDataQualityAssociationDefinitionForMetadataType(item.MetadataType).First(),
                "ApplicationInformation->Neutral_0->Name;Controls->Neutral_1->Name;Campaigns->Neutral_2->Name;Association->Comment;Association->QualityValue;Association->QualityDate\n"
                + $"{item.GetMainLabel()};{control.GetMainLabel()};{campaign.GetMainLabel()};;72;01/11/2026\n",
                item.MetadataTypeId.ToString());
            var scope = ((AutofacServiceProvider)_httpContext.RequestServices).LifetimeScope;
            var rights = scope.Resolve<IActiveUserRightsProvider>().GetNavigationRights().AllUserDomainRoleMetadataRights;
            var statistics = scope.Resolve<IStatisticsService>();
            // The statistics are computed within the active domain of the signed-in context.
            statistics.SetContext(scope.Resolve<INavigationContextManager>().ActiveDomain);

            var result = statistics.GetDataQualityStatisticsForType(item.MetadataType, rights);

            // The sum of the two counts is compared with the number of items the readout service
            // finds with data quality, under the same rights.
            Assert.Equal(scope.Resolve<IDataQualityReadoutService>().FindAllMetadataInstancesWithDataQuality(rights).Count(),
                result.NumberOfMetadataWithDataQuality + result.NumberOfMetadataWithoutDataQualityEntries);
        }

        [Fact]
        public async Task A_controls_threshold_entered_on_the_edit_page_of_its_link_to_the_item_is_saved()
        {
            var suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            var item = Create("ApplicationInformation", "Customer phone " + suffix);
            var control = Create("Controls", "Phone format " + suffix);
            // The control is linked to the item only; no campaign is needed to edit the link's
            // thresholds.
            var link = Link(_container.Resolve<IAssociationDefinitionSearchService>().GetNeutralAssociationDefinitionFor(control.MetadataType, item.MetadataType), control, item);
            // Open loads the edit page again on each call, so the final check reads what was saved
            // rather than the model held in memory.
            AssociationInstanceActionViewModel Open() => (AssociationInstanceActionViewModel)Assert.IsType<ViewResult>(
                NewController<AssociationController>().AssociationInstanceAction(control.Id.Value, link, item.MetadataTypeId.Value, null, 0, 0)).Model;

            // The link has no field values yet; its edit page writes its fields.
            var model = Open();
            var html = await ViewRenderingTests.Render(_httpContext, "AdvancedModule", "Association", "~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
            // The rendered page must hold a decimal value input for the link's fields.
            Assert.Contains(".FieldValue.DecimalValue\"", html);

            model.GetAllFieldValues().Single(f => f.Field.InternalName == "ThresholdValue").FieldValue.DecimalValue = 75;
            // The post answers with a redirect once it is accepted.
            Assert.IsType<RedirectToActionResult>(NewController<AssociationController>().AssociationInstanceAction(model));

            Assert.Equal(75, Open().GetAllFieldValues().Single(f => f.Field.InternalName == "ThresholdValue").FieldValue.DecimalValue);
        }

        [Fact]
        public void The_campaign_page_lists_its_controls_items_for_a_new_date_and_a_value_saved_there_shows_on_the_item()
        {
            var (item, control, campaign) = Campaign();
            // A date with no readouts yet, so the grid row for it starts without a value.
            var date = new DateTime(2026, 10, 5);

            var read = (DataSourceResult)Assert.IsType<JsonResult>(NewController<DataQualityManagementController>()
                .ReadDataQualityEntriesForCampaignId(new DataSourceRequest(), campaign.Id, date)).Value;
            // One control with one linked item gives exactly one row, still without a quality
            // value.
            var row = Assert.Single(read.Data.Cast<DataQualityManagementGridViewModel>());
            Assert.Equal((item.Id.Value, control.Id.Value, (double?)null), (row.Metadata.MetadataId, row.Control.ControlId, row.QualityValue));

            row.QualityValue = 64;
            // The edited row is posted back for the same campaign and date it was read for.
            NewController<DataQualityManagementController>().SaveQualityEntry(new DataSourceRequest(), row, campaign.Id.Value, date);

            // The saved value becomes the item's only readout and so its gauge value.
            Assert.Equal(64, Assert.Single(ItemView(item).ArcGaugeSets).Value);
        }

        [Fact]
        public void The_campaign_page_posted_lists_the_campaigns_with_their_domain()
        {
            var (_, _, campaign) = Campaign();

            // Index is called with a posted model that names the campaign.
            var view = Assert.IsType<ViewResult>(NewController<DataQualityManagementController>().Index(new DataQualityManagementViewModel { CampaignId = campaign.Id }));

            var listed = Assert.Single(((DataQualityManagementViewModel)view.Model).Campaigns, c => c.CampaignId == campaign.Id);
            // The listed domain label must equal the label of the campaign's own domain.
            Assert.Equal(campaign.GetDomain().GetLabel(), listed.CampaignDomainLabel);
        }
    }
}
