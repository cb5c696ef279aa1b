/*
 * Telerik form of the graph legend, filled by copying every value from a GraphLegendModel.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Model.Telerik
{
  public class TelerikLegendNodeViewModel : ITreeNode
  {
    public IUITranslationProvider _translationProvider;

    public string Id { get; set; }

    public bool Legend { get; set; }

    public List<int> X { get; set; }

    public List<int> Y { get; set; }

    public List<string> Types { get; set; }

    public List<string> Icons { get; set; }

    public List<string> Colors { get; set; }

    public List<string> TextColors { get; set; }

    public TelerikLegendNodeViewModel()
    {
    }
    
    /// <summary>
    /// The lists are assigned, not copied, so this view model and the legend share the same list
    /// objects and a change through either one shows in both.
    /// </summary>
    public void LoadFromGraphLegendModel(GraphLegendModel legend)
    {
      Id = legend.Id;
      Legend = legend.Legend;
      X = legend.X;
      Y = legend.Y;
      Types = legend.Types;
      Icons = legend.Icons;
      Colors = legend.Colors;
      TextColors = legend.TextColors;
    }
  }
}
