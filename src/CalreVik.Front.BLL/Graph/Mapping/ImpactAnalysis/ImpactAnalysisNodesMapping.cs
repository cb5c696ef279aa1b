/*
 * Builds GraphNodeModel objects for an impact analysis graph from metadata instances: one node per
 * hierarchy node, one group node standing for several hierarchy nodes, or one node for a bare
 * instance. Each builder combines picture, colour, value-list, data-quality and workflow lookups
 * from the injected services with a fixed square shape, size and stroke. The tooltip flag is read
 * once from application settings in the constructor and copied into every node, so a later
 * settings change is not seen by an existing instance. Single nodes get ids prefixed "M", groups
 * "G".
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Graph.Model.Common;
using System;
using System.Linq;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis
{
    public class ImpactAnalysisNodesMapping : IImpactAnalysisNodesMapping
    {
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IMetadataInstancePictureService _metadataPictureService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IMetadataTypeColorService _metadataTypeColorService;
        private readonly IValueListChoiceService _valueListChoiceService;

        private readonly IDataQualityPictureService _dataQualityPictureService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IWorkflowService _workflowService;

        /// <summary>
        /// Holds the cached tooltip setting, filled once by LoadingImpactAnalysisSettings and
        /// copied onto each node's DisplayTooltip.
        /// </summary>
        private bool _displayTooltip;


        private void LoadingImpactAnalysisSettings()
        {
            // If the setting comes back as a string, Convert.ToBoolean accepts only "true" or
            // "false" in any letter case and throws on anything else. A null value gives false.
            _displayTooltip = Convert.ToBoolean(_applicationSettingService.GetSettingValue("ImpactAnalysis_DisplayingTooltip"
                                                                                           , false));
        }

        public ImpactAnalysisNodesMapping(IMetadataTypePictureService metadataTypePictureService
                                         , IMetadataInstancePictureService metadataInstancePictureService
                                         , IDataQualityPictureService dataQualityPictureService
                                         , ITagTransformationManager tagTransformationManager
                                         , IApplicationSettingService applicationSettingService
                                         , IWorkflowService workflowService
                                         , IMetadataTypeColorService metadataTypeColorService
                                         , IValueListChoiceService valueListChoiceService)
        {
            _metadataTypePictureService = metadataTypePictureService;
            _metadataPictureService = metadataInstancePictureService;
            _dataQualityPictureService = dataQualityPictureService;
            _tagTransformationManager = tagTransformationManager;

            _applicationSettingService = applicationSettingService;
            _workflowService = workflowService;
            _metadataTypeColorService = metadataTypeColorService;
            _valueListChoiceService = valueListChoiceService;

            // This is called last, after every service field is assigned, because it reads through
            // _applicationSettingService. An exception here makes construction fail.
            LoadingImpactAnalysisSettings();
        }

        /// <summary>
        /// Maps one hierarchy node. The previous and after links and the personal, KPI and
        /// reference flags are taken from the hierarchy node itself, not from the instance's field
        /// values.
        /// </summary>
        public GraphNodeModel GetMetadataNode(MetadataInstanceHierarchyNode<AssociationInstance> hierarchyNode
                                            , AssociationHierarchySearchDirection searchDirection
                                            , long yPosition
                                            , short? maxDeepness)
        {
            GraphNodeModel gn = new GraphNodeModel();

            // For example, instance id 42 gives "M42". The group builder uses "G", so single and
            // group ids do not collide.
            gn.Id = "M" + hierarchyNode.MetadataInstance.Id;
            gn.MetadataTypeId = hierarchyNode.MetadataInstance.MetadataTypeId.ToString();
            // The label passes through ToClientValue with RemoveTag. The tooltip below reuses this
            // cleaned label.
            gn.Label = _tagTransformationManager.ToClientValue(hierarchyNode.MetadataInstance.GetMainLabel(), DataUsageEnum.RemoveTag);

            gn.MetadataPrevious = hierarchyNode.MetadataPrevious;
            gn.MetadataAfter = hierarchyNode.MetadataAfter;

            gn.Color = _metadataTypeColorService.GetMetadataTypeColor(hierarchyNode.MetadataInstance.MetadataType);

            gn.Type = "MetadataInstance";

            gn.IsPersonalData = hierarchyNode.IsPersonalData;
            gn.IsKpiData = hierarchyNode.IsKpiData;
            gn.IsReferenceData = hierarchyNode.IsReferenceData;

            gn.Abbreviation = hierarchyNode.MetadataInstance.MetadataType.GetAbbreviation();

            var rankingId = hierarchyNode.MetadataInstance.FieldValues.GetRankingId(hierarchyNode.MetadataInstance.DeletionId);
            // Ranking fields are filled only when the instance has a ranking choice id. GetById
            // must then return a choice, because its label and display order are read without a
            // null check.
            if (rankingId != null)
            {
                gn.RankingIcon = hierarchyNode.MetadataInstance.FieldValues.GetRankingIcon(hierarchyNode.MetadataInstance.DeletionId);

                ValueListChoice valueListChoice = _valueListChoiceService.GetById(rankingId.Value);

                gn.RankingLabel = valueListChoice.GetLabel();
                gn.RankingDisplayOrder = valueListChoice.DisplayOrder;
            }

            bool isTechnologyPicture;

            // The picture service reports through isTechnologyPicture whether it returned a
            // technology picture. Such a picture gets a white background; otherwise the background
            // uses the type colour.
            gn.Icon = _metadataPictureService.GetPictureForImpactAnalysis(hierarchyNode.MetadataInstance.MetadataType, hierarchyNode.MetadataInstance, out isTechnologyPicture);
            gn.IsTechnologyPicture = isTechnologyPicture;
            gn.TechnologyId = hierarchyNode.MetadataInstance.FieldValues.GetToolTechnologyId();
            gn.ColorBackPicture = isTechnologyPicture ? "#ffffff" : gn.Color;

            gn.Stroke = 0;

            gn.DataQuality = _dataQualityPictureService.GetDataQualityPicture(hierarchyNode.MetadataInstance);
            // The expand marker appears only on a node at exactly the maximum depth that also
            // allows deployment. For example, with maxDeepness 3, an authorised node at depth 3
            // gets "/images/fa-plus.png", while one at depth 2 gets null.
            gn.HasNeighborsPicture = (maxDeepness == hierarchyNode.Depth && hierarchyNode.AuthorizedDeployment) ? "/images/fa-plus.png" : null;
            gn.Warning = null;

            // With no workflow state, these fields fall back to empty strings and false. With a
            // state, the workflow is loaded by its id for its label, and the tooltip becomes
            // "Label (State)", e.g. "Orders (Draft)".
            gn.ColorStateWorkflow = (hierarchyNode.MetadataInstance.State != null) ? hierarchyNode.MetadataInstance.State.DisplayColor : "";
            gn.LabelStateWorkflow = (hierarchyNode.MetadataInstance.State != null) ? hierarchyNode.MetadataInstance.State.GetLabel() : "";
            gn.IsStartState = (hierarchyNode.MetadataInstance.State != null) ? hierarchyNode.MetadataInstance.State.IsStart : false;
            gn.IsFinalState = (hierarchyNode.MetadataInstance.State != null) ? hierarchyNode.MetadataInstance.State.IsFinal : false;
            gn.LabelWorkflow = (hierarchyNode.MetadataInstance.State != null) ? _workflowService.GetById(hierarchyNode.MetadataInstance.State.WorkflowId).GetLabel() : "";
            gn.LabelToolTip = (hierarchyNode.MetadataInstance.State != null) ? gn.Label + " (" + hierarchyNode.MetadataInstance.State.GetLabel() + ")" : gn.Label;

            gn.DomainId = hierarchyNode.MetadataInstance.GetDomainId().GetValueOrThrow().ToString();

            // This is an SVG-style path for a square spanning -0.9 to 0.9 on both axes. All three
            // builders use it with size 2000.
            gn.Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
            gn.Size = 2000;

            gn.NumberOfActiveUser = null;

            gn.SearchDirection = searchDirection;
            gn.Depth = hierarchyNode.Depth;
            gn.YPosition = yPosition;
            gn.DisplayTooltip = _displayTooltip;

            gn.AttachedMetadata = "";

            return gn;
        }

        /// <summary>
        /// Collapses several hierarchy nodes into one group node. The first node supplies the label
        /// start, type, colour, icon, depth, reference flags and parent. hierarchyNodes must hold
        /// at least one item, because First throws on an empty sequence.
        /// </summary>
        public GraphNodeModel GetMetadataGroupNode(IEnumerable<MetadataInstanceHierarchyNode<AssociationInstance>> hierarchyNodes
                                                 , AssociationHierarchySearchDirection searchDirection
                                                 , long yPosition
                                                 , short? maxDeepness
                                                 , List<string> metadataPrevious = null
                                                 , List<string> metadataAfter = null
                                                 )
        {
            GraphNodeModel gn = new GraphNodeModel();

            var metadataInstanceOut = hierarchyNodes.First().MetadataInstance;

            bool isReferenceData = hierarchyNodes.First().IsReferenceData;
            bool isLimitChildrenReferenceDataFromAssociation = hierarchyNodes.First().IsReferenceDataFromAssociation;

            // Label
            if (hierarchyNodes.Count() > 1)
            {
                // With more than one node, the label joins the first and last labels with "@",
                // e.g. "A@C" for nodes A, B and C. A single node keeps its own label.
                var metadataInstanceAfter = hierarchyNodes.Last().MetadataInstance;
                gn.Label = _tagTransformationManager.ToClientValue(metadataInstanceOut.GetMainLabel() + "@" + metadataInstanceAfter.GetMainLabel(), DataUsageEnum.RemoveTag);
            }
            else
            {
                gn.Label = _tagTransformationManager.ToClientValue(metadataInstanceOut.GetMainLabel(), DataUsageEnum.RemoveTag);
            }

            // Id
            var metadataInstanceIds = hierarchyNodes.Select(hn => hn.MetadataInstance.Id.GetValueOrThrow()).ToList();
            // Ids are sorted before joining, so the same set of instances gives the same group id
            // in any input order. For example, ids 7, 3 and 5 give "G3|5|7".
            metadataInstanceIds.Sort();
            gn.Id = "G" + string.Join("|", metadataInstanceIds);


            // Domain id
            var domainIds = hierarchyNodes.Select(hn => hn.MetadataInstance.GetDomainId().GetValueOrThrow()).Distinct();

            // Other
            gn.Color = _metadataTypeColorService.GetMetadataTypeColor(metadataInstanceOut.MetadataType);
            gn.Type = "MetadataGroup";
            // Groups use the metadata type's picture rather than a per-instance picture.
            gn.Icon = _metadataTypePictureService.GetPictureFor(metadataInstanceOut.MetadataType, true);
            gn.MetadataTypeId = metadataInstanceOut.MetadataTypeId.ToString();

            gn.Stroke = 0;

            // Data quality
            gn.DataQuality = null;
            // Group nodes always carry the expand marker, whatever their depth.
            gn.HasNeighborsPicture = "/images/fa-plus.png";
            gn.Warning = null;
            gn.Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
            gn.Size = 2000;

            gn.NumberOfActiveUser = null;

            gn.SearchDirection = searchDirection;
            gn.Depth = hierarchyNodes.First().Depth;
            gn.YPosition = yPosition;
            gn.DisplayTooltip = _displayTooltip;

            // Null previous or after lists are replaced by empty lists, so the node never holds a
            // null collection here.
            gn.MetadataPrevious = (metadataPrevious != null) ? metadataPrevious : new List<string>();
            gn.MetadataAfter = (metadataAfter != null) ? metadataAfter : new List<string>();
            // Each grouped instance's domain id appears once in this ";"-joined list. For example,
            // domains 4, 9 and 4 yield two entries, 4 and 9.
            gn.DomainId = string.Join(";", domainIds);

            gn.IsReferenceData = isReferenceData;
            // Both reference flags are taken from the first hierarchy node only.
            gn.IsLimitChildrenReferenceDataFromAssociation = isLimitChildrenReferenceDataFromAssociation;

            // Ties the group to the first node's parent as an "M" id, e.g. parent 12 gives "M12".
            // The first node must therefore have a non-null Parent.
            gn.AttachedMetadata = string.Format("M{0}",hierarchyNodes.First().Parent.MetadataInstance.Id);

            return gn;
        }



        /// <summary>
        /// Maps a bare metadata instance outside any hierarchy. Depth is fixed at 0, the expand
        /// marker follows hasNeighbors, and the personal, KPI and reference flags come from the
        /// instance's field values.
        /// </summary>
        public GraphNodeModel GetMetadataNode(MetadataInstance metadataInstance, long yPosition, bool hasNeighbors, List<string> metadataPrevious = null, List<string> metadataAfter = null)
        {
            GraphNodeModel gn = new GraphNodeModel();

            gn.Id = "M" + metadataInstance.Id;
            gn.Label = _tagTransformationManager.ToClientValue(metadataInstance.GetMainLabel(), DataUsageEnum.RemoveTag);

            gn.Abbreviation = metadataInstance.MetadataType.GetAbbreviation();

            gn.TechnologyId = metadataInstance.FieldValues.GetToolTechnologyId();
            gn.Color = _metadataTypeColorService.GetMetadataTypeColor(metadataInstance.MetadataType);

            gn.MetadataTypeId = metadataInstance.MetadataTypeId.ToString();

            gn.Type = "MetadataInstance";
            gn.MetadataPrevious = (metadataPrevious != null) ? metadataPrevious : new List<string>();
            gn.MetadataAfter = (metadataAfter != null) ? metadataAfter : new List<string>();

            bool isTechnologyPicture;
            gn.Icon = _metadataPictureService.GetPictureForImpactAnalysis(metadataInstance.MetadataType, metadataInstance, out isTechnologyPicture);
            gn.IsTechnologyPicture = isTechnologyPicture;
            gn.ColorBackPicture = isTechnologyPicture ? "#ffffff" : gn.Color;

            gn.Stroke = 0;

            gn.DataQuality = _dataQualityPictureService.GetDataQualityPicture(metadataInstance);
            // Unlike the hierarchy overload, whether to show the plus marker is decided by the
            // caller through hasNeighbors.
            gn.HasNeighborsPicture = hasNeighbors ? "/images/fa-plus.png" : null;
            gn.Warning = null;
            gn.Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z";
            gn.Size = 2000;

            gn.NumberOfActiveUser = null;
            gn.Depth = 0;
            gn.YPosition = yPosition;

            gn.ColorStateWorkflow = (metadataInstance.State != null) ? metadataInstance.State.DisplayColor : "";
            gn.LabelStateWorkflow = (metadataInstance.State != null) ? metadataInstance.State.GetLabel() : "";
            gn.IsStartState = (metadataInstance.State != null) ? metadataInstance.State.IsStart : false;
            gn.IsFinalState = (metadataInstance.State != null) ? metadataInstance.State.IsFinal : false;
            gn.LabelWorkflow = (metadataInstance.State != null) ? _workflowService.GetById(metadataInstance.State.WorkflowId).GetLabel() : "";
            // Same workflow fallbacks as the hierarchy overload: empty strings and false without a
            // state, and "Label (State)" as the tooltip with one.
            gn.LabelToolTip = (metadataInstance.State != null) ? gn.Label + " (" + metadataInstance.State.GetLabel() + ")" : gn.Label;

            gn.DomainId = metadataInstance.GetDomainId().GetValueOrThrow().ToString();

            gn.DisplayTooltip = _displayTooltip;

            gn.IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue();
            gn.IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
            // Reference data is read from field values only when the metadata type is flagged as
            // reference data. Otherwise it is false, whatever the field holds.
            gn.IsReferenceData = metadataInstance.MetadataType.IsReferenceData ? metadataInstance.FieldValues.GetReferenceDataFieldValue() : false;

            // Single-instance nodes attach to no parent, unlike group nodes, which point at one.
            gn.AttachedMetadata = "";

            return gn;
        }
    }
}
