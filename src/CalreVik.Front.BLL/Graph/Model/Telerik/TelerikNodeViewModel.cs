/*
 * Telerik form of a graph node. LoadFromGraphNodeModel copies the node's display values. When both
 * position indices are given, it also computes X and Y from the node's depth, search direction and
 * vertical slot, and it logs an error when the direction is unknown.
 */
using System;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.Front.BLL.Graph.Model.Common;
using NLog;

namespace CalreVik.Front.BLL.Graph.Model.Telerik
{
  public class TelerikNodeViewModel : ITreeNode
  {
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public long? X { get; set; }

    public long? Y { get; set; }

    public string Id { get; set; }

    public string MetadataTypeId { get; set; }

    public string Label { get; set; }

    public string Color { get; set; }

    public string Type { get; set; }

    public string Icon { get; set; }

    public int Stroke { get; set; }

    public string DataQuality { get; set; }

    public string Warning { get; set; }

    public string HasNeighborsPicture { get; set; }

    public string SearchDirection { get; set; }

    public bool DisplayTooltip { get; set; }

    public void LoadFromGraphNodeModel(GraphNodeModel nodeModel, long? xIndex = null, long? yIndex = null)
    {
      const long xPositionSpacing = 330;
      const long yPositionSpacing = 120;
      // Both indices are required, so with only one of them given, X and Y are both cleared.
      if (xIndex != null && yIndex != null)
      {
        if (nodeModel.SearchDirection == AssociationHierarchySearchDirection.TopToBottom)
        {
          // X steps 330 per depth level, rightward for TopToBottom and leftward for BottomToTop,
          // so xIndex 0 at depth 2 gives 660 or -660.
          X = xIndex + xPositionSpacing * nodeModel.Depth;
        }
        else if (nodeModel.SearchDirection == AssociationHierarchySearchDirection.BottomToTop)
        {
          X = xIndex - xPositionSpacing * nodeModel.Depth;
        }
        else
        {
          // X is left unset here, while Y is still computed below.
          Logger.Error("Unable to load coordinates of node " + nodeModel.Label + " Id " + nodeModel.Id +
                       ". Unknown AssociationHierarchySearchDirection : " + nodeModel.SearchDirection.ToString());
        }

        // Y steps 120 per slot, so yIndex 10 with YPosition 3 gives 370.
        Y = yIndex + yPositionSpacing * nodeModel.YPosition;
      }
      else
      {
        X = null;
        Y = null;
      }

      Id = nodeModel.Id;
      Label = nodeModel.Label;
      Color = nodeModel.Color;
      Type = nodeModel.Type;
      Icon = nodeModel.Icon;
      Stroke = nodeModel.Stroke;
      DataQuality = nodeModel.DataQuality;
      MetadataTypeId = nodeModel.MetadataTypeId;
      Warning = nodeModel.Warning;
      HasNeighborsPicture = nodeModel.HasNeighborsPicture;
      // Every direction other than TopToBottom is written as "BottomToTop", including one that was
      // logged as unknown above.
      SearchDirection = nodeModel.SearchDirection == AssociationHierarchySearchDirection.TopToBottom ? "TopToBottom" : "BottomToTop";
      DisplayTooltip = nodeModel.DisplayTooltip;
    }
  }
}
