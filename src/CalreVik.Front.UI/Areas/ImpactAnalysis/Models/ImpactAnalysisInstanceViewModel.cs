/*
 * Presents one saved impact analysis: its id, owning metadata instance, description, publication
 * state, tracking details, creator and link-label mode. It can also hold visualization statistics.
 * The constructor resolves the visualization history service from the Autofac container and starts
 * every collection empty, so Load only overwrites single values. Load reads the entity through the
 * user service and, when asked, counts visualizations and takes the latest time in the user's time
 * zone. Nodes, links, annotations, logical groups, position and scale are not filled by Load.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.ImpactAnalysis;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    public class ImpactAnalysisInstanceViewModel
    {
        #region Members
        private readonly IImpactAnalysisVisualizationHistoryManagementService _impactAnalysisVisualizationHistoryManagementService;

        public long? Id { get; set; }

        public long? MetadataId { get; set; }

        public string? Description { get; set; }

        public List<ImpactAnalysisNodeData> Nodes { get; set; }

        public List<ImpactAnalysisNodeAnnotation> Annotations { get; set; }

        public List<ImpactAnalysisLinkData> Links { get; set; }

        public List<ImpactAnalysisNodeLogicalGroup> LogicalGroups { get; set; }

        public ImpactAnalysisParameters Parameters { get; set; }

        public bool Published { get; set; }

        public bool CreateMode { get; set; }

        public bool CanEdit { get; set; }

        public bool CanPusblish { get; set; }

        public bool ForUser { get; set; }

        /// <summary>
        /// Derived, not stored: the model counts as new until Id gets a value, for example from
        /// Load.
        /// </summary>
        public bool IsNew => !Id.HasValue;

        public string MenuKey { get; set; }

        public TrackingDetailsModel TrackingDetails { get; set; }

        public long VisualizationCount { get; set; }

        public DateTime? LastVisualizationTime { get; set; }

        public User CreateUser { get; set; }

        public string Position { get; set; }
        public string Scale { get; set; }
        #endregion

        public ImpactAnalysisInstanceViewModel()
        {
            TrackingDetails = new TrackingDetailsModel();
            // Resolving from the static container keeps this constructor parameterless, but
            // DependencyLocator.Container must be set up before any instance is created.
            _impactAnalysisVisualizationHistoryManagementService = DependencyLocator.Container.Resolve<IImpactAnalysisVisualizationHistoryManagementService>();
            LastVisualizationTime = null;
            Nodes = new List<ImpactAnalysisNodeData>();
            Links = new List<ImpactAnalysisLinkData>();
            Annotations = new List<ImpactAnalysisNodeAnnotation>();
            LogicalGroups = new List<ImpactAnalysisNodeLogicalGroup>();
            Parameters = new ImpactAnalysisParameters();
        }

        public void Load(ImpactAnalysisInstance impactAnalysisInstance, IUserService userService, bool loadVisualizationInformation, string menuKey = "")
        {
            TrackingDetails.Load(impactAnalysisInstance, userService);
            Id = impactAnalysisInstance.Id;
            MetadataId = impactAnalysisInstance.MetadataInstanceId;
            Description = impactAnalysisInstance.Description;
            Published = impactAnalysisInstance.IsPublished;
            MenuKey = menuKey;
            // Reads CreationUserId.Value, so the entity is expected to carry a creation user id.
            CreateUser = userService.GetById(impactAnalysisInstance.CreationUserId.Value, false, false);

            if (loadVisualizationInformation)
            {
                LoadVisualizationInformations(impactAnalysisInstance);
            }

            // When ContentData or its Parameters is null, the mode falls back to the enum's
            // default, zero.
            Parameters.LinkLabelDisplayMode = impactAnalysisInstance.ContentData?.Parameters?.LinkLabelDisplayMode ?? default;
        }

        private void LoadVisualizationInformations(ImpactAnalysisInstance impactAnalysisInstance)
        {
            var impactAnalysisVisualizationHistories = _impactAnalysisVisualizationHistoryManagementService.GetAllVisualizationsForImpactAnalysis(impactAnalysisInstance);
            // The Any() guard keeps VisualizationCount at zero and LastVisualizationTime null for
            // an analysis with no visualizations. For example, views at 09:00 and 14:00 give a
            // count of 2, and the 14:00 entry is taken as the last one.
            if (impactAnalysisVisualizationHistories.Any())
            {
                VisualizationCount = impactAnalysisVisualizationHistories.Count();
                // Any() returned true, so FirstOrDefault finds an entry here and lastVisualization
                // is not null on the next line.
                ImpactAnalysisVisualizationHistory? lastVisualization = impactAnalysisVisualizationHistories.OrderByDescending(v => v.VisualizationTime).FirstOrDefault();

                // The stored time is converted to the current user's time zone before display.
                LastVisualizationTime = DataTypeConversionManager.ConvertToTimeZoneUser(lastVisualization.VisualizationTime);
            }
        }
    }
}
