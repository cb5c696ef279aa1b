/*
 * Holds one graph node's display and layout data as settable properties with no behaviour of their
 * own. The converter passes each node to a view model's LoadFromGraphNodeModel and hands the whole
 * node list to each link's load. SearchDirection, Depth and YPosition carry the layout inputs for
 * coordinate computation.
 */
using System.Collections.Generic;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;

namespace CalreVik.Front.BLL.Graph.Model.Common
{
  public class GraphNodeModel
  {
    /// <summary>
    /// Id and the other string properties default to null, and nothing here checks them, so
    /// consumers must handle unset values.
    /// </summary>
    public string Id { get; set; }

    public string MetadataTypeId { get; set; }

    public string Label { get; set; }

    public string Color { get; set; }

    public string Type { get; set; }

    public string Icon { get; set; }

    public string Shape { get; set; }

    /// <summary>
    /// Defaults to 0 until set, as Size does.
    /// </summary>
    public int Stroke { get; set; }

    public int Size { get; set; }

    public string DataQuality { get; set; }

    public string Warning { get; set; }

    public string HasNeighborsPicture { get; set; }

    /// <summary>
    /// Sets whether Depth moves a node right or left when coordinates are computed.
    /// </summary>
    public AssociationHierarchySearchDirection SearchDirection { get; set; }

    /// <summary>
    /// Multiplied by the horizontal spacing to give the column offset.
    /// </summary>
    public long Depth { get; set; }

    /// <summary>
    /// Row index multiplied by the vertical spacing; null leaves Y null.
    /// </summary>
    public long? YPosition { get; set; }

    /// <summary>
    /// Null means no count was set, which stays distinct from a count of zero; RankingDisplayOrder
    /// and TechnologyId follow the same rule.
    /// </summary>
    public int? NumberOfActiveUser { get; set; }

    public bool DisplayTooltip { get; set; }

    public string ColorStateWorkflow { get; set; }

    public string LabelStateWorkflow { get; set; }

    public string LabelWorkflow { get; set; }

    public bool IsFinalState { get; set; }

    public bool IsStartState { get; set; }

    public string LabelToolTip { get; set; }

    /// <summary>
    /// Neither this list nor MetadataAfter is initialised, so each is null until assigned and
    /// adding to it before then throws.
    /// </summary>
    public List<string> MetadataPrevious { get; set; }

    public List<string> MetadataAfter { get; set; }

    public bool IsPersonalData { get; set; }

    public bool IsKpiData { get; set; }

    public bool IsReferenceData { get; set; }

    public string DomainId { get; set; }

    public string UrlProvider { get; set; }

    public string AttachedMetadata { get; set; }

    public string Abbreviation { get; set; }

    public string RankingIcon { get; set; }

    public string RankingLabel { get; set; }

    public int? RankingDisplayOrder { get; set; }

    public bool IsTechnologyPicture { get; set; }

    public long? TechnologyId { get; set; }

    public string ColorBackPicture { get; set; }

    public bool IsLimitChildrenReferenceDataFromAssociation { get; set; }

  }
}
