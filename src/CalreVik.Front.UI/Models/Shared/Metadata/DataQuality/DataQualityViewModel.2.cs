/*
 * Page model that gathers the gauge and spark line sets of a metadata instance, with HaveData and
 * ChartPointsCount set by the caller.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality
{
  using CalreVik.BLL.Core.Entities.Meta;
  using System.Collections.Generic;
  public class DataQualityViewModel
  {
    public MetadataInstance MetadataInstance { get; set; }

    public bool HaveData { get; set; }
    public string Title { get; set; }
    public IEnumerable<DataQualityGaugeSetViewModel> ArcGaugeSets { get; set; }
    public IEnumerable<DataQualitySparkLineSetViewModel> SparkLineSets { get; set; }
    public int ChartPointsCount { get; set; }
  }
}
