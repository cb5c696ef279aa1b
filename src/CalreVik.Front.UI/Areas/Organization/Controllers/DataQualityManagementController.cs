/*
 * Serves the data quality management page: it gathers the campaigns of every domain the active
 * user may see, preselects or receives one campaign with the dates that hold quality values, and
 * feeds a Kendo grid of quality entries that can be edited in place. Campaign lists are rebuilt
 * from _dataQualityReadoutService on every request, across ActiveUserRightsProvider's visible
 * domains, and the same domain-role metadata rights go to every readout. Reads go through
 * ReadDataQualityEntriesForCampaignId, which numbers the rows. Writes go through SaveQualityEntry,
 * which turns each edited row into a create, update or delete, with MapToDataQualityEntry loading
 * the entities a new entry needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ILogger = NLog.ILogger;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using NLog;

namespace CalreVik.Front.UI.Areas.Organization.Controllers
{
    /// <summary>
    /// The area, feature and licence attributes on the class apply to every action below; only the
    /// GET Index also carries RequireAuthentication.
    /// </summary>
    [Area("Organization")]
    [FeatureRequirement("Management_DataQualityManagement")]
    [LicenceRequirement(LicenceModuleCode.QUAL)]
    public class DataQualityManagementController : CalreVikControllerBase
    {
        private readonly IDataQualityReadoutService _dataQualityReadoutService;
        private readonly IDataQualityManagementService _dataQualityManagementService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public DataQualityManagementController(IDataQualityReadoutService dataQualityReadoutService,
            IDataQualityManagementService dataQualityManagementService,
            IAssociationDefinitionService associationDefinitionService,
            IMetadataInstanceService metadataInstanceService)
        {
            _dataQualityReadoutService = dataQualityReadoutService ?? throw new ArgumentNullException(nameof(dataQualityReadoutService));
            _dataQualityManagementService = dataQualityManagementService ?? throw new ArgumentNullException(nameof(dataQualityManagementService));
            _associationDefinitionService = associationDefinitionService ?? throw new ArgumentNullException(nameof(associationDefinitionService));
            _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
        }
        
        /// <summary>
        /// Returns the visible campaigns as JSON, gathered per domain the same way as in the GET
        /// Index, but with no dates and no selected campaign.
        /// </summary>
        public IActionResult GetGroupedCampaigns()
        {
            var   campaigns          = new List<MetadataInstance>();
            var   model = new DataQualityManagementViewModel { QualityDate = DateTime.Now.Date };

            List<long> visibleDomains = ActiveUserRightsProvider.GetNavigationRights().VisibleDomains;

            foreach (var visibleDomain in visibleDomains)
            {
                var campaignsForDomain =
                    _dataQualityReadoutService.GetAllCampaigns(NavigationContextManager.User, visibleDomain).ToList();

                campaigns.AddRange(campaignsForDomain);
            }

            // When no campaign is found, Campaigns is never assigned, so the JSON body is null
            // rather than an empty array.
            if (campaigns.Any())
            {
                model.Campaigns = campaigns.Select(c => new DataQualityCampaignViewModel
                {
                    CampaignId = c.Id,
                    CampaignName = c.GetMainLabel(),
                    CampaignDomainLabel = c.GetDomain().GetLabel(),
                });
            }

            return Json(model.Campaigns);
        }
        /// <summary>
        /// First page load: when campaigns exist it preselects one and loads that campaign's dates
        /// with quality values; otherwise it flags the page as having no data quality and logs a
        /// warning.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index()
        {
            var   campaigns          = new List<MetadataInstance>();
            var   model = new DataQualityManagementViewModel { QualityDate = DateTime.Now.Date };

            List<long> visibleDomains = ActiveUserRightsProvider.GetNavigationRights().VisibleDomains;
           
            foreach (var visibleDomain in visibleDomains)
            {
                var campaignsForDomain =
                    _dataQualityReadoutService.GetAllCampaigns(NavigationContextManager.User, visibleDomain).ToList();

                campaigns.AddRange(campaignsForDomain);
            }

            if (campaigns.Any())
            {
                List<DomainRoleMetadataRights> userDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
                // The last campaign gathered is preselected, so the order of VisibleDomains
                // decides it: with domains 3 then 7, where 3 yields A and B and 7 yields C,
                // campaign C is chosen. The list is non-empty here, so LastOrDefault cannot return
                // null.
                var campaignId = campaigns.LastOrDefault()?.Id.GetValueOrThrow("the campaign id was null");

                var datesWithQualityValues = _dataQualityReadoutService.GetAllDistinctDatesWithQualityValueForCampaignId(campaignId, userDomainRoleMetadataRights);
                
                model.DatesWithQualityValue = datesWithQualityValues;

                model.Campaigns = campaigns.Select(c => new DataQualityCampaignViewModel
                {
                    CampaignId = c.Id,
                    CampaignName = c.GetMainLabel(),
                    CampaignDomainLabel = c.GetDomain().GetLabel(),
                });
                model.CampaignId = campaignId;
            }
            else
            {
                model.DataQualityIsNotAvailable = true;
                Logger.Warn("there is no campaign metadata in database");
            }

            return View(model);
        }
        /// <summary>
        /// Postback with a chosen campaign: the posted model keeps its CampaignId and QualityDate,
        /// while the campaign list and dates are rebuilt from the services rather than taken from
        /// the post. DataQualityIsNotAvailable is not recomputed here.
        /// </summary>
        [HttpPost]
        public IActionResult Index(DataQualityManagementViewModel dataQualityViewModel)
        {
            var campaignId = dataQualityViewModel.CampaignId;

            var campaigns = ActiveUserRightsProvider.GetNavigationRights().VisibleDomains
                .SelectMany(visibleDomain => _dataQualityReadoutService.GetAllCampaigns(NavigationContextManager.User, visibleDomain)).ToList();

            var userDomainRolesMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            
            dataQualityViewModel.Campaigns = campaigns.Select(c => new DataQualityCampaignViewModel
            {
                CampaignId = c.Id,
                CampaignName = c.GetMainLabel(),
                CampaignDomainLabel = c.GetDomain().GetLabel(),
            });

            dataQualityViewModel.DatesWithQualityValue = _dataQualityReadoutService.GetAllDistinctDatesWithQualityValueForCampaignId(campaignId, userDomainRolesMetadataRights);

            return View(("Index"), dataQualityViewModel);
        }

        /// <summary>
        /// Returns as JSON the dates that hold quality values for one campaign under the user's
        /// domain-role metadata rights, the same readout Index uses to fill DatesWithQualityValue.
        /// </summary>
        [HttpGet]
        public IActionResult GetActiveDatesForCampaignId(long campaignId)
        {
            List<DomainRoleMetadataRights> userDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;

            var datesWithQualityValues = _dataQualityReadoutService.GetAllDistinctDatesWithQualityValueForCampaignId(campaignId, userDomainRoleMetadataRights);

            return Json(datesWithQualityValues);
        }
        /// <summary>
        /// Kendo grid read action. A missing campaignId yields an EmptyResult, not an empty grid
        /// result. Otherwise every entry for the campaign and date is loaded and numbered, and
        /// ToDataSourceResult then applies the request's paging, sorting and filtering in memory.
        /// </summary>
        public ActionResult ReadDataQualityEntriesForCampaignId([DataSourceRequest] DataSourceRequest request, long? campaignId, DateTime qualityDate)
        {
            if (!campaignId.HasValue)
            {
                return new EmptyResult();
            }

            List<DomainRoleMetadataRights> userDomainRoleMetadataRights = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights;
            
            var entries = _dataQualityReadoutService.GetAllDataQualityEntriesForCampaignIdAndQualityDate(campaignId.Value, qualityDate, userDomainRoleMetadataRights, NavigationContextManager.User);
            
            var viewEntries = MapToGridViewModels(entries).ToList();

            var result = viewEntries.ToDataSourceResult(request);
            
            return Json(result);
        }

        /// <summary>
        /// Kendo grid update action for one row, decided by AssociationInstanceId and QualityValue:
        /// no id and a value creates an entry; no id and no value writes nothing; an id and a value
        /// updates the entry; an id and no value deletes it, so clearing a cell removes the stored
        /// entry.
        /// </summary>
        [HttpPost]
        public IActionResult SaveQualityEntry([DataSourceRequest] DataSourceRequest request, DataQualityManagementGridViewModel dataQualityModel, long campaignId, DateTime qualityDate)
        {
            // An invalid model, such as a QualityValue outside the 0 to 100 Range, skips every
            // write; the errors still go back to the grid through ToDataSourceResult below.
            if (ModelState.IsValid)
            {
                var value = dataQualityModel.QualityValue;
                var existingEntryId = dataQualityModel.AssociationInstanceId;
                if (!existingEntryId.HasValue)
                {
                    if (value.HasValue)
                    {
                        var dataQualityEntry = MapToDataQualityEntry(dataQualityModel, campaignId, qualityDate);
                        // The id returned by Save is written into the row, so the next edit of the
                        // same row takes the update branch instead of creating a duplicate.
                        dataQualityModel.AssociationInstanceId = _dataQualityManagementService.Save(dataQualityEntry, NavigationContextManager.UserId);
                    }
                }
                else
                {
                    if (value.HasValue)
                    {
                        _dataQualityManagementService.UpdateQualityValue(existingEntryId.Value, value, NavigationContextManager.User, NavigationContextManager.ActiveLanguage);
                    }
                    else
                    {
                        _dataQualityManagementService.DeleteEntry(existingEntryId.Value);
                    }
                }
            }
            var result = new[] { dataQualityModel }.ToDataSourceResult(request, ModelState);

            return Json(result);

        }
        /// <summary>
        /// Iterator: rows are built only when enumerated, and numbering restarts at 1 on each call,
        /// so Id is a row number unique within one read, not a database key.
        /// </summary>
        private IEnumerable<DataQualityManagementGridViewModel> MapToGridViewModels(IEnumerable<DataQualityEntry> dataQualityEntries)
        {
            var generatedId = 1;
            foreach (var entry in dataQualityEntries)
            {
                var viewModel = new DataQualityManagementGridViewModel();
                viewModel.Load(entry, generatedId++);

                yield return viewModel;
            }
        }
        /// <summary>
        /// Builds a new entry from the posted row by loading the association definition, campaign,
        /// control and metadata by their ids. The row's AssociationInstanceId is passed through,
        /// and it is null on the only path that calls this.
        /// </summary>
        private DataQualityEntry MapToDataQualityEntry(DataQualityManagementGridViewModel dataQualityModel, long campaignId, DateTime qualityDate)
        {
            var associationDefinition = _associationDefinitionService.GetById(dataQualityModel.AssociationDefinitionId);
            var campaign = _metadataInstanceService.GetById(campaignId);
            var control = _metadataInstanceService.GetById(dataQualityModel.Control.ControlId);
            var metadata = _metadataInstanceService.GetById(dataQualityModel.Metadata.MetadataId);
            var entry = new DataQualityEntry();

            entry.Load(dataQualityModel.AssociationInstanceId, associationDefinition, dataQualityModel.QualityValue, qualityDate, control, campaign, metadata);
            return entry;
        }
    }
}
