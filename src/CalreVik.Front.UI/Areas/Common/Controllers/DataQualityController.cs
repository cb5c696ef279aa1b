/*
 * Serves the data-quality panel of one metadata item. GetDataQualityForMetadata loads the item and
 * fetches the quality sets the user's domain-role rights allow in the active domain. It renders a
 * partial view with one gauge per control's latest entry and one spark line per merged campaign
 * history. GetChartData repeats the same load and merge and returns every history entry as a chart
 * point in JSON. The two actions share nothing but the injected services.
 */
using CalreVik.BLL.Services.DataQuality.Threshold;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Models.Shared.Metadata.DataQuality;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Access needs both the data-quality licence module and the read data-quality feature right;
    /// either missing blocks every action here.
    /// </summary>
    [LicenceRequirement(LicenceModuleCode.QUAL)]
    [FeatureRequirement("FunctionalityAccess_ReadDataQuality")]
    [Area("Common")]
    public class DataQualityController : CalreVikControllerBase
    {
        #region Private Fields
        private readonly CalreVik.BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager _tagTransformationManager;
        private readonly CalreVik.BLL.Services.DataQuality.IDataQualityReadoutService _dataQualityReadoutService;
        private readonly CalreVik.BLL.Core.Services.Abstractions.IMetadataInstanceService _metadataInstanceService;
        private readonly IUITranslationProvider _uiTranslationProvider;
        private readonly IDataQualityEntryMapper _dataQualityEntryMapper;
        #endregion


        #region Constructor

        public DataQualityController(
            CalreVik.BLL.Services.DataQuality.IDataQualityReadoutService dataQualityReadoutService,
            CalreVik.BLL.Core.Services.Abstractions.IMetadataInstanceService metadataInstanceService,
            IUITranslationProvider uiTranslationProvider,
            IDataQualityEntryMapper dataQualityEntryMapper,
            ITagTransformationManager tagTransformationManager)
        {
            _tagTransformationManager = tagTransformationManager;
            _dataQualityReadoutService = dataQualityReadoutService ?? throw new System.ArgumentNullException(nameof(dataQualityReadoutService));
            _metadataInstanceService = metadataInstanceService ?? throw new System.ArgumentNullException(nameof(metadataInstanceService));
            _uiTranslationProvider = uiTranslationProvider ?? throw new System.ArgumentNullException(nameof(uiTranslationProvider));
            _dataQualityEntryMapper = dataQualityEntryMapper;
        }
        #endregion

        /// <summary>
        /// Returns the data quality partial view of a metadata
        /// </summary>
        /// <param name="id">The ID of a metadata to filter on</param>
        public IActionResult GetDataQualityForMetadata(long id)
        {
            // An unknown id stops the action with an exception rather than rendering an empty
            // panel.
            var metadataInstance = _metadataInstanceService.GetById(id, true, false);
            if (metadataInstance == null) {
                throw new System.ArgumentNullException(nameof(metadataInstance));
            }
            // The user's domain-role metadata rights and the active domain id go to the readout
            // service; if no active domain id resolves, GetValueOrThrow throws with the given
            // message.
            var userRights = ActiveUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights;
            // Materialised once because the sets are read three times below: merge, last entry per
            // control, and the HaveData check.
            var datasets = _dataQualityReadoutService.GetAllDataQualitySetsForMetadata(metadataInstance, userRights, NavigationContextManager.ActiveDomain.Id.GetValueOrThrow("Unable to resolte active domain")).ToList();

            // Merged histories feed the spark lines and the point count, while the last entry per
            // control feeds the gauges.
            var merged = _dataQualityReadoutService.MergeDifferentCampaigns(datasets).ToList();
            var lastSet = _dataQualityReadoutService.GetLastEntryByControl(datasets).ToList();
            var model = new DataQualityViewModel
            {
                MetadataInstance = metadataInstance,
                Title = _uiTranslationProvider.GetLabel("DataQuality", "ChartLineTitle"),
                HaveData = datasets.Any(),
                ArcGaugeSets = MapToGaugeViewModels(lastSet),
                SparkLineSets = MapToSparkLineViewModels(merged),
                ChartPointsCount = merged.SelectMany(m => m?.Entries).Count()
            };

            return PartialView("_DataQuality", model);
        }

        /// <summary>
        /// Runs the same readout and merge as the view action, but passes the loaded metadata on
        /// without a null check and builds no gauges.
        /// </summary>
        [HttpPost]
        public IActionResult GetChartData(long id) //Json
        {
            var metadataInstance = _metadataInstanceService.GetById(id, true, false);
            var userRights = ActiveUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights;
            var datasets = _dataQualityReadoutService.GetAllDataQualitySetsForMetadata(metadataInstance, userRights, NavigationContextManager.ActiveDomain.Id.GetValueOrThrow("Unable to resolve active domain")).ToList();

            var merged = _dataQualityReadoutService.MergeDifferentCampaigns(datasets).ToList();
            // MapToChartLineViewModels is a lazy iterator, so each entry's Load runs while Json
            // serialises the result.
            var setViewModel = MapToChartLineViewModels(merged);
            return Json(setViewModel);
        }

        #region private region


        /// <summary>
        /// Threshold associations are loaded once, from the first entry's observed metadata and its
        /// type. Each entry then gets a gauge only when an association has elements for both its
        /// control id and its observed metadata id. Entries without such an association are
        /// dropped.
        /// </summary>
        private List<DataQualityGaugeSetViewModel> MapToGaugeViewModels(IEnumerable<CalreVik.BLL.Services.DataQuality.DataQualityEntry> dataQualityEntries)
        {
            var result = new List<DataQualityGaugeSetViewModel>();

            // Empty input returns early, before FirstOrDefault below could yield null.
            if (!dataQualityEntries.Any())
            {
                return result;
            }

            var dummy = dataQualityEntries.FirstOrDefault().ObservedMetadata;
            // If the first entry has no observed metadata, no gauges are built at all, even for
            // later entries.
            if (dummy == null)
            {
                return new List<DataQualityGaugeSetViewModel>();
            }
            var assocs = _dataQualityReadoutService.GetAllThresholdAssociation(dummy.MetadataType, new List<CalreVik.BLL.Core.Entities.Meta.MetadataInstance>() { dummy });
            foreach (var dataQualityEntry in dataQualityEntries)
            {
                DataQualityGaugeSetViewModel gauge = new DataQualityGaugeSetViewModel();
                // If several associations match, the first one found supplies the threshold.
                var assoc = assocs.FirstOrDefault(ai => ai.InstanceElements.Any(ie => ie.MetadataId == dataQualityEntry.Control.Id) &&
                                                    ai.InstanceElements.Any(ie => ie.MetadataId == dataQualityEntry.ObservedMetadata.Id));

                if (assoc != null)
                {
                    DataQualityThresholdEntry threshold = _dataQualityEntryMapper.LoadQualityThresholdFromAssociation(assoc);
                    gauge.Load(dataQualityEntry, threshold, UITranslationProvider, _tagTransformationManager);
                    result.Add(gauge);
                }
            }

            return result;
        }

        /// <summary>
        /// One spark-line model per history, in input order; empty input gives an empty list.
        /// </summary>
        private List<DataQualitySparkLineSetViewModel> MapToSparkLineViewModels(IEnumerable<CalreVik.BLL.Services.DataQuality.DataQualityHistory> dataQualityHistories)
        {
            var result = new List<DataQualitySparkLineSetViewModel>();

            foreach (DataQualityHistory dataQualityHistory in dataQualityHistories)
            {
                DataQualitySparkLineSetViewModel model = new DataQualitySparkLineSetViewModel();
                model.Load(dataQualityHistory);
                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// Flattens all histories into one chart-line model per entry, in history order and then
        /// entry order.
        /// </summary>
        private IEnumerable<DataQualityChartLineSetViewModel> MapToChartLineViewModels(IEnumerable<CalreVik.BLL.Services.DataQuality.DataQualityHistory> dataQualityHistories)
        {
            foreach (DataQualityHistory dataQualityHistory in dataQualityHistories) {
                foreach (var entry in dataQualityHistory.Entries) {
                    var returnedEntry = new DataQualityChartLineSetViewModel();                    
                    returnedEntry.Load(entry, _tagTransformationManager);

                    yield return returnedEntry;
                }                
            }
        }




        #endregion
    }
}
