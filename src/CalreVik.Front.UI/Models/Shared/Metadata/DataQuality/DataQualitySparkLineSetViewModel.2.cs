/*
 * Spark line data for one control's quality history. Entries with no value are plotted as 0.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality
{
  using CalreVik.BLL.Services.DataQuality;
  using CalreVik.Framework.Extensions;
  using System.Collections.Generic;
  using System.Linq;

  public class DataQualitySparkLineSetViewModel
  {
    public void Load(DataQualityHistory data)
    {
      // Select is deferred, so Values is evaluated from data.Entries each time it is enumerated.
      Values = data.Entries.Select((e) => e.QualityValue.GetValueOrDefault(0));
      Control = data.Control.GetMainLabel();
    }

    public IEnumerable<double> Values { get; set; }
    public string Control { get; set; }
  }
}
