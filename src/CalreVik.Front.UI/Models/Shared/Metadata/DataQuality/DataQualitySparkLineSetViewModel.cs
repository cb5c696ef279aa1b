/*
 * Holds one control's quality history as a series of values for a sparkline chart.
 */
using CalreVik.BLL.Services.DataQuality;

namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality;

public class DataQualitySparkLineSetViewModel
{
    public void Load(DataQualityHistory data)
    {
        // Null entries become 0. Select is deferred, so the values are read from data.Entries each
        // time the sequence is enumerated.
        Values = data.Entries.Select(e => e.QualityValue.GetValueOrDefault());
        Control = data.Control.GetMainLabel();
    }

    public IEnumerable<double> Values { get; set; }
    public string Control { get; set; }
}
