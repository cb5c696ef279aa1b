/*
 * Immutable target size plus output type, used as the request passed to the resizer. For example,
 * 512x256 gives Ratio 2.0 and the text "512x256".
 */
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing;

public class PictureFormat : IPictureFormat
{
    public int Width { get; }
    public int Height { get; }
    public float Ratio => (float)Width / (float)Height;
    public IImageType Type { get; }

    public PictureFormat(int width, int height, IImageType type)
    {
        Width = width;
        Height = height;
        Type = type;
    }

    public string ResolutionAsString() => Width + "x" + Height;
}
