/*
 * Holds a grid of discovered data as header names plus rows, each row being one string array.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class DiscoverElementsGridActionViewModel
{
    public DiscoverElementsGridActionViewModel()
    {
        Values = new List<string[]>();
    }

    public string[] HeaderNames { get; set; }

    public List<string[]> Values { get; set; }
}
