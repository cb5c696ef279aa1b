/*
 * Builds the view model of one impact analysis for its JSON structure. Load copies the ID,
 * metadata ID, description and published flag, fills tracking details, fetches the creator's
 * medium avatar, and finally counts past visualizations and finds the most recent one. The history
 * service is resolved from the global Autofac container in the constructor, so even parameterless
 * or model-bound instances need that container configured. Nodes, links, type and domain IDs and
 * the right flags aren't touched by Load and are left to callers.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.ImpactAnalysis;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Framework.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Models
{
    /// <summary>
    /// ViewModel presenting an impact analysis for the json structure
    /// </summary>
    public class ImpactAnalysisInstanceViewModel
    {
        /// <summary>
        /// Resolved from the container in the constructor rather than injected, and read only by
        /// LoadVisualizationInformations.
        /// </summary>
        private readonly IImpactAnalysisVisualizationHistoryManagementService _impactAnalysisVisualizationHistoryManagementService;

        public long? Id { get; set; }

        public long? MetadataId { get; set; }

        public string Description { get; set; }

        public List<ImpactAnalysisNodeData> Nodes { get; set; }

        public List<ImpactAnalysisLinkData> Links { get; set; }

        public List<long> MetadataTypeIds { get; set; }

        public List<long> DomainIds { get; set; }

        public bool Published { get; set; }

        public bool CreateMode { get; set; }

        public bool CanEdit { get; set; }

        public bool CanPusblish { get; set; }

        public bool ForUser { get; set; }

        public bool IsNew
        {
            // Derived from Id, so once Load copies the ID of a saved analysis this reports false.
            get { return !Id.HasValue; }
        }

        public TrackingDetailsModel TrackingDetails { get; set; }

        public long VisualizationCount { get; set; }

        public DateTime? LastVisualizationTime { get; set; }

        public string CreateUserAvatar { get; set; }

        public ImpactAnalysisInstanceViewModel()
        {
            TrackingDetails = new TrackingDetailsModel();
            _impactAnalysisVisualizationHistoryManagementService = DependencyLocator.Container.Resolve<IImpactAnalysisVisualizationHistoryManagementService>();
            LastVisualizationTime = null;
        }

        public void Load(ImpactAnalysisInstance impactAnalysisInstance, IUserService userService, IUserPictureService userPictureService)
        {
            //Set GUI infos
            TrackingDetails.Load(impactAnalysisInstance, userService);

            //Load diagram infos into diagramInstanceViewModel
            Id = impactAnalysisInstance.Id;
            MetadataId = impactAnalysisInstance.MetadataInstanceId;
            Description = impactAnalysisInstance.Description;
            Published = impactAnalysisInstance.IsPublished;
            // CreationUserId.Value throws InvalidOperationException when the analysis has no
            // creation user.
            var user = userService.GetById(impactAnalysisInstance.CreationUserId.Value);
            var avatar = userPictureService.GetForUser(user, UserPicturePredefinedFormats.Medium);
            CreateUserAvatar = avatar;
            // Called last, after the identifying fields are set.
            LoadVisualizationInformations(impactAnalysisInstance);
        }

        private void LoadVisualizationInformations(ImpactAnalysisInstance impactAnalysisInstance)
        {
            var visualizations = _impactAnalysisVisualizationHistoryManagementService.GetAllVisualizationsForImpactAnalysis(impactAnalysisInstance);
            // With no visualizations, VisualizationCount stays 0 and LastVisualizationTime stays
            // null from the constructor.
            if (visualizations.Any())
            {
                VisualizationCount = visualizations.Count;
                // The newest entry wins; for times 10:00, 12:30 and 11:15 it picks 12:30, which is
                // then converted to the user's time zone.
                var lastVisualization = visualizations.OrderByDescending(v => v.VisualizationTime).FirstOrDefault();
                LastVisualizationTime = DataTypeConversionManager.ConvertToTimeZoneUser(lastVisualization.VisualizationTime);
            }
        }
    }
}
