/*
 * Holds the data for a graph legend as parallel lists, where index i of X, Y, Types, Icons, Colors
 * and TextColors describes one entry.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.Front.BLL.Graph.Model.Common
{
  public class GraphLegendModel
  {
    public IUITranslationProvider _translationProvider;

    /// <summary>
    /// Starts every list empty rather than null, so callers can add entries directly.
    /// </summary>
    public GraphLegendModel()
    {
      X = new List<int>();
      Y = new List<int>();
      Types = new List<string>();
      Icons = new List<string>();
      Colors = new List<string>();
      TextColors = new List<string>();
    }

    public string Id { get; set; }

    public bool Legend { get; set; } = true;

    public List<int> X { get; set; }

    public List<int> Y { get; set; }

    public List<string> Types { get; set; }

    public List<string> Icons { get; set; }

    public List<string> Colors { get; set; }

    public List<string> TextColors { get; set; }

  }
}
