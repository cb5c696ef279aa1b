/*
 * Describes one graph node: name, optional index, colour, traffic count, image and shape.
 */
namespace CalreVik.Front.UI.Areas.Technical.Models;

public class NodesGraphViewModel
{
    public string name { get; set; }
    public long? index { get; set; }
    public string color { get; set; }
    public int traffic { get; set; }
    public string image { get; set; }
    public string shape { get; set; }
}
