/*
 * Read-only pixel dimensions, aspect ratio and a printable resolution string.
 */
namespace CalreVik.Framework.ImageProcessing.Abstractions;

public interface IHasResolution
{
    public int Width { get; }
    public int Height { get; }
    public float Ratio { get; }

    public string ResolutionAsString();
}
