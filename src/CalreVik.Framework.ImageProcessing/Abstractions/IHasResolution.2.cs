/*
 * Shared width, height, aspect ratio and "WxH" text for pictures and targets.
 */
namespace CalreVik.Framework.ImageProcessing.Abstractions
{
    public interface IHasResolution
    {
        int Width { get; }
        int Height { get; }
        float Ratio { get; }
        string ResolutionAsString();
    }
}
