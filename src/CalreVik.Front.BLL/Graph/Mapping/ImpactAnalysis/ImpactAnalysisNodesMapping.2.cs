/*
 * Turns impact-analysis results into GraphNodeModel objects for the diagram: single instance
 * nodes, with or without hierarchy data, and group nodes that stand for several instances. Every
 * node shares one shape, size and icon set, and gets its colour and picture from the type
 * services. Workflow-state display values come from the instance's State and the workflow looked
 * up by its id. The tooltip flag is read from the application settings once, when the object is
 * built, and every node made afterwards copies it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis

{
    /// <summary>
    ///     Manage the node mapping to the diagram fro the node of the impact analysis
    /// </summary>
    public class ImpactAnalysisNodesMapping : IImpactAnalysisNodesMapping
    {
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IMetadataTypeColorService _metadataTypeColorService;
        private readonly IDataQualityPictureService _dataQualityPictureService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IWorkflowService _workflowService;
        /// <summary>
        /// Set only by LoadingImpactAnalysisSettings, so every node made by this instance gets the
        /// same value.
        /// </summary>
        private bool _displayTooltip;

        private void LoadingImpactAnalysisSettings()
        {
            // The setting defaults to true when it is missing, and its value is converted to a
            // boolean.
            _displayTooltip = Convert.ToBoolean(_applicationSettingService.GetSettingValue("ImpactAnalysis_DisplayingTooltip", true));
        }

        public ImpactAnalysisNodesMapping(IMetadataTypePictureService metadataTypePictureService, IDataQualityPictureService dataQualityPictureService, ITagTransformationManager tagTransformationManager,
        IApplicationSettingService applicationSettingService,
            IWorkflowService workflowService,
         IMetadataTypeColorService metadataTypeColorService)
        {
            _metadataTypePictureService = metadataTypePictureService;
            _dataQualityPictureService = dataQualityPictureService;
            _tagTransformationManager = tagTransformationManager;
            _applicationSettingService = applicationSettingService;
            _workflowService = workflowService;
            _metadataTypeColorService = metadataTypeColorService;
            // The setting is loaded here, once, so later changes to it are not seen by an existing
            // instance.
            LoadingImpactAnalysisSettings();
        }

        /// <summary>
        ///     <see cref="IImpactAnalysisNodesMapping.GetMetadataNode(CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy.MetadataInstanceHierarchyNode,CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationHierarchySearchDirection,System.Int64,Nullable{System.Int16})"
        /// />
        /// </summary>
        public GraphNodeModel GetMetadataNode(MetadataInstanceHierarchyNode hierarchyNode, AssociationHierarchySearchDirection searchDirection, long yPosition, short? maxDeepness)
        {
            // The label is computed once, because both Label and the tooltip text use it.
            var label = _tagTransformationManager.ToClientValue(hierarchyNode.MetadataInstance.GetMainLabel(), DataUsageEnum.Server);
            var node = new GraphNodeModel
            {
                Id = "M" + hierarchyNode.MetadataInstance.Id,
                MetadataTypeId = hierarchyNode.MetadataInstance?.MetadataTypeId.ToString(),
                Label = label,
                MetadataPrevious = hierarchyNode.MetadataPrevious,
                MetadataAfter = hierarchyNode.MetadataAfter,
                Color = _metadataTypeColorService.GetMetadataTypeColor(hierarchyNode.MetadataInstance.MetadataType),
                Type = "MetadataInstance",
                IsPersonalData = hierarchyNode.IsPersonalData,
                IsKpiData = hierarchyNode.IsKpiData,
                IsReferenceData = hierarchyNode.IsReferenceData,
                Icon = _metadataTypePictureService.GetPictureFor(hierarchyNode.MetadataInstance.MetadataType),
                Stroke = 0,
                DataQuality = _dataQualityPictureService.GetDataQualityPicture(hierarchyNode.MetadataInstance),
                HasNeighborsPicture = maxDeepness == hierarchyNode.Depth && hierarchyNode.AuthorizedDeployment ? "/images/fa-plus.png" : null,
                Warning = null,
                ColorStateWorkflow = hierarchyNode.MetadataInstance.State != null ? hierarchyNode.MetadataInstance.State.DisplayColor : "",
                LabelStateWorkflow = hierarchyNode.MetadataInstance.State != null ? hierarchyNode.MetadataInstance.State.GetLabel() : "",
                IsStartState = hierarchyNode.MetadataInstance.State != null && hierarchyNode.MetadataInstance.State.IsStart,
                IsFinalState = hierarchyNode.MetadataInstance.State != null && hierarchyNode.MetadataInstance.State.IsFinal,
                LabelWorkflow = hierarchyNode.MetadataInstance.State != null ? _workflowService.GetById(hierarchyNode.MetadataInstance.State.WorkflowId).GetLabel() : "",
                LabelToolTip = hierarchyNode.MetadataInstance.State != null ? label + " (" + hierarchyNode.MetadataInstance.State.GetLabel() + ")" : label,
                DomainId = hierarchyNode.MetadataInstance.GetDomainId().GetValueOrThrow().ToString(),
                Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z",
                Size = 2000,
                NumberOfActiveUser = null,
                SearchDirection = searchDirection,
                Depth = hierarchyNode.Depth,
                YPosition = yPosition,
                DisplayTooltip = _displayTooltip,
                AttachedMetadata = ""
            };

            return node;
        }

        public GraphNodeModel GetMetadataGroupNode(IEnumerable<MetadataInstanceHierarchyNode> hierarchyNodes, AssociationHierarchySearchDirection searchDirection,
            long yPosition, short? maxDeepness, List<string>? metadataPrevious = null, List<string>? metadataAfter = null)
        {
            var node = new GraphNodeModel();
            // First throws on an empty sequence, so the caller must pass at least one node; the
            // first node supplies the type, colour, icon and depth.
            var tag = hierarchyNodes.First().MetadataInstance;

            // With several nodes the label joins the first and last main labels with @, so nodes
            // A, B, C give A@C; with one node only its own label is used.
            node.Label = hierarchyNodes.Count() > 1 ? _tagTransformationManager.ToClientValue(tag.GetMainLabel() + "@" + hierarchyNodes.Last().MetadataInstance.GetMainLabel(), DataUsageEnum.Server) : _tagTransformationManager.ToClientValue(tag.GetMainLabel(), DataUsageEnum.Server);
            
            //Create and order the Id to have a constant value
            var keys = hierarchyNodes.Select(hn => hn.MetadataInstance.Id.GetValueOrThrow()).ToList();
            // Sorting makes the id the same whatever the order of the nodes, so ids 7, 3, 5 always
            // give G3|5|7.
            keys.Sort();
            node.Id = "G" + string.Join("|", keys);
            
            //Distinct domain id from hierarchy nodes
            var domainIds = hierarchyNodes.Select(hn => hn.MetadataInstance.GetDomainId().GetValueOrThrow()).Distinct();
            
            node.Color = _metadataTypeColorService.GetMetadataTypeColor(tag.MetadataType);
            node.Type = "MetadataGroup";
            node.Icon = _metadataTypePictureService.GetPictureFor(tag.MetadataType);
            node.MetadataTypeId = tag.MetadataTypeId.ToString();
            node.Stroke = 0;
            node.DataQuality = null;
            // A group node always shows the plus picture, whatever its depth.
            node.HasNeighborsPicture = "/images/fa-plus.png";
            node.Warning = null;
            node.Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
            node.Size = 2000;
            node.NumberOfActiveUser = null;
            node.SearchDirection = searchDirection;
            node.Depth = hierarchyNodes.First().Depth;
            node.YPosition = yPosition;
            node.DisplayTooltip = _displayTooltip;
            // Null lists are replaced with empty ones, so the diagram never gets null previous or
            // after lists.
            node.MetadataPrevious = metadataPrevious != null ? metadataPrevious : new List<string>();
            node.MetadataAfter = metadataAfter != null ? metadataAfter : new List<string>();
            // Repeated domains are kept once, so domains 2, 2, 4 give 2;4.
            node.DomainId = string.Join(";",domainIds);
            // The group is attached to the parent of its first node; that parent must not be null,
            // or this line throws.
            node.AttachedMetadata = "M" + hierarchyNodes.First().Parent!.MetadataInstance.Id;
            return node;
        }
        /// <summary>
        ///     <see cref="IImpactAnalysisNodesMapping.GetMetadataNode(CalreVik.BLL.Core.Entities.Meta.MetadataInstance,System.Int64,System.Boolean,System.Collections.Generic.List{System.String},System.Collections.Generic.List{System.String})"
        /// />
        /// </summary>
        public GraphNodeModel GetMetadataNode(MetadataInstance metadataInstance, long yPosition, bool hasNeighbors, List<string>? metadataPrevious = null, List<string>? metadataAfter = null)
        {
            var label = _tagTransformationManager.ToClientValue(metadataInstance.GetMainLabel(), DataUsageEnum.Server);
            var node = new GraphNodeModel
            {
                Id = "M" + metadataInstance.Id,
                Label = label,
                Color = _metadataTypeColorService.GetMetadataTypeColor(metadataInstance.MetadataType),
                MetadataTypeId = metadataInstance.MetadataTypeId.ToString(),
                Type = "MetadataInstance",
                MetadataPrevious = metadataPrevious != null ? metadataPrevious : new List<string>(),
                MetadataAfter = metadataAfter != null ? metadataAfter : new List<string>(),
                Icon = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType),
                Stroke = 0,
                DataQuality = _dataQualityPictureService.GetDataQualityPicture(metadataInstance),
                HasNeighborsPicture = hasNeighbors ? "/images/fa-plus.png" : null,
                Warning = null,
                Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z",
                Size = 2000,
                NumberOfActiveUser = null,
                Depth = 0,
                YPosition = yPosition,
                ColorStateWorkflow = metadataInstance.State != null ? metadataInstance.State.DisplayColor : "",
                LabelStateWorkflow = metadataInstance.State != null ? metadataInstance.State.GetLabel() : "",
                IsStartState = metadataInstance.State != null && metadataInstance.State.IsStart,
                IsFinalState = metadataInstance.State != null && metadataInstance.State.IsFinal,
                LabelWorkflow = metadataInstance.State != null ? _workflowService.GetById(metadataInstance.State.WorkflowId).GetLabel() : "",
                LabelToolTip = metadataInstance.State != null ? label + " (" + metadataInstance.State.GetLabel() + ")" : label,
                DomainId = metadataInstance.GetDomainId().GetValueOrThrow().ToString(),
                DisplayTooltip = _displayTooltip,
                AttachedMetadata = ""
            };

            return node;
        }
    }
}
