/*
 * Telerik form of a graph link, filled from a GraphLinkModel, with lower-case from and to holding
 * the node ids.
 */
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Model.Telerik
{
  public class TelerikLinkViewModel
  {
    public long AssociationId { get; set; }

    public string AssociationLabelName { get; set; }

    public string from { get; set; }

    public string StartCapShape { get; set; }

    public string StartCapColor { get; set; }

    public string to { get; set; }

    public string EndCapShape { get; set; }

    public string EndCapColor { get; set; }

    public string LinkType { get; set; }

    public string Style { get; set; }

    public string Color { get; set; }

    public TelerikLinkViewModel() { }

    /// <summary>
    /// Copies the ids, labels, end caps, style, color and link type. LinkTypeLabel, LinkTypeId,
    /// IsRegroup, IsReferenceData, MetadataReferenceData and FieldValueDisplayed are not carried
    /// over.
    /// </summary>
    public void LoadFromGraphLinkModel(GraphLinkModel linkModel)
    {
      AssociationId = linkModel.AssociationId;
      AssociationLabelName = linkModel.AssociationLabelName;
      from = linkModel.From;
      StartCapColor = linkModel.StartCapColor;
      StartCapShape = linkModel.StartCapShape;
      to = linkModel.To;
      EndCapColor = linkModel.EndCapColor;
      EndCapShape = linkModel.EndCapShape;
      Style = linkModel.Style;
      Color = linkModel.Color;
      LinkType = linkModel.LinkType;
    }
  }
}
