/*
 * Page model for a metadata instance's data quality panel. It carries the overall state and title,
 * plus the gauge and sparkline sets to draw.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.Constants.DataQuality;

namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality;

public class DataQualityViewModel
{
    public MetadataInstance MetadataInstance { get; set; }
    public bool HaveData { get; set; }
    public string Title { get; set; }
    public DataQualityStateEnum State { get; set; }
    public IEnumerable<DataQualityGaugeSetViewModel> ArcGaugeSets { get; set; }
    public IEnumerable<DataQualitySparkLineSetViewModel> SparkLineSets { get; set; }
    /// <summary>
    /// ChartPointsCount is a separate property and is not derived from the sparkline values.
    /// </summary>
    public int ChartPointsCount { get; set; }
}
