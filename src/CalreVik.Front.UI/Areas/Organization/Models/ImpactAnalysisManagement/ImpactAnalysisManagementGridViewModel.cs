/*
 * One row of the impact analysis management grid: Load copies identifiers, publication state,
 * description and tracking details from an ImpactAnalysisInstance, then asks the visualization
 * history service how often and when the analysis was viewed. The constructor resolves that
 * service from DependencyLocator's container, so each row resolves its own and Load needs no
 * service argument for it.
 */
using System;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;

namespace CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement
{
    public class ImpactAnalysisManagementGridViewModel
    {
        private readonly IImpactAnalysisVisualizationHistoryManagementService _impactAnalysisVisualizationHistoryManagementService;

        public ImpactAnalysisManagementGridViewModel()
        {
            TrackingDetails = new TrackingDetailsModel();
            Labels = new ImpactAnalysisManagementLabelsForItemModel();
            _impactAnalysisVisualizationHistoryManagementService =
                DependencyLocator.Container.Resolve<IImpactAnalysisVisualizationHistoryManagementService>();
        }

        public string MenuKey { get; set; }
        public long ImpactAnalysisId { get; set; }
        public long MetadataInstanceId { get; set; }
        public bool Published { get; set; }
        public bool Deletable { get; set; }

        public string ImpactAnalysisDescription { get; set; }
        public TrackingDetailsModel TrackingDetails { get; set; }
        public ImpactAnalysisManagementLabelsForItemModel Labels { get; set; }

        public DateTime? LastVisualizationTime { get; set; }
        /// <summary>
        /// Null when there is no visualization; otherwise the time in the current culture's general
        /// short date and time form ("g").
        /// </summary>
        public string FormattedLastVisualizationTime => LastVisualizationTime?.ToString("g");
        public long VisualizationCount { get; set; }


        public void Load(ImpactAnalysisInstance impactAnalysisInstance, IUserService userService, bool deletable)
        {
            MenuKey = "Organization_ImpactAnalysis";
            TrackingDetails.Load(impactAnalysisInstance, userService);

            // Nullable .Value throws InvalidOperationException when the instance has no Id or no
            // MetadataInstanceId.
            ImpactAnalysisId = impactAnalysisInstance.Id.Value;
            MetadataInstanceId = impactAnalysisInstance.MetadataInstanceId.Value;
            Published = impactAnalysisInstance.IsPublished;
            Deletable = deletable;
            ImpactAnalysisDescription = impactAnalysisInstance.Description;

            LoadVisualizationInformations(impactAnalysisInstance);
        }

        /// <summary>
        /// With no visualizations both fields keep their defaults, so VisualizationCount is 0 and
        /// LastVisualizationTime stays null. With three visualizations the count is 3 and the time
        /// is the most recent one, converted to the user's time zone.
        /// </summary>
        private void LoadVisualizationInformations(ImpactAnalysisInstance impactAnalysisInstance)
        {
            var visualizations = _impactAnalysisVisualizationHistoryManagementService
                .GetAllVisualizationsForImpactAnalysis(impactAnalysisInstance);

            if (visualizations.Any())
            {
                VisualizationCount = visualizations.Count;
                var latestVisualization = visualizations.OrderByDescending(v => v.VisualizationTime).FirstOrDefault();
                LastVisualizationTime = DataTypeConversionManager.ConvertToTimeZoneUser(latestVisualization.VisualizationTime);
            }
        }
    }

    /// <summary>
    /// Plain holder of label data; the grid row creates an empty one, and Load never fills it.
    /// </summary>
    public class ImpactAnalysisManagementLabelsForItemModel
    {
        public long MetadataInstanceId { get; set; }
        public string MetadataInstanceMainLabel { get; set; }
        public long MetadataTypeId { get; set; }
        public string MetadataTypeMainLabel { get; set; }
    }
}
