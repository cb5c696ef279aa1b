/*
 * Describes one directed link between two graph nodes, named by node id strings in From and To,
 * with its end caps, style, type and labels. Load fills in the association details from an
 * association instance.
 */
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.BLL.Graph.Model.Common
{
  public class GraphLinkModel
  {
    public long AssociationId { get; set; }

    public string AssociationLabelName { get; set; }

    public string From { get; set; }

    public string StartCapShape { get; set; }

    public string StartCapColor { get; set; }

    public string To { get; set; }

    public string EndCapShape { get; set; }

    public string EndCapColor { get; set; }

    public string LinkType { get; set; }

    public string LinkTypeLabel { get; set; }

    public long LinkTypeId { get; set; } 
    
    public string Style { get; set; }

    public string Color { get; set; }

    public bool IsRegroup { get; set; } = false;

    public bool IsReferenceData { get; set; } = false;
    
    public string MetadataReferenceData { get; set; }

    public string FieldValueDisplayed { get; set; }

    public GraphLinkModel()
    {
    }

    public GraphLinkModel(string from, string to)
    {
      From = from;
      To = to;
    }

    /// <summary>
    /// From and To must already be set, each as one leading character followed by a number, so
    /// "U15" gives 15. Each number must match the MetadataId of an instance element, or First
    /// throws. A non-numeric rest makes Convert.ToInt64 throw. The label becomes the source and
    /// target main labels joined by " - ".
    /// </summary>
    public void Load(AssociationInstance associationInstance)
    {
      AssociationId = associationInstance.Id.GetValueOrThrow();
      var sourceIe = associationInstance.InstanceElements.First(ie => ie.MetadataId.GetValueOrThrow() == Convert.ToInt64(this.From.Substring(1)));
      var targetIe = associationInstance.InstanceElements.First(ie => ie.MetadataId.GetValueOrThrow() == Convert.ToInt64(this.To.Substring(1)));
      AssociationLabelName = sourceIe.Metadata.GetMainLabel() + " - " + targetIe.Metadata.GetMainLabel();
      LinkTypeLabel = associationInstance.AssociationDefinition.AssociationLinkType.GetLabel();
    }
  }
}
