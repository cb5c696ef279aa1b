/*
 * Immutable description of a decoded picture: its detected type, dimensions and colour count. Its
 * helpers compare it against requirements.
 */
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing;

public class PictureInfo : IHasResolution
{
    public IImageType ImageFormat { get; }
    public int Width { get; }
    public int Height { get; }
    public int TotalColors { get; }

    public PictureInfo(IImageType imageFormat, int imageWidth, int imageHeight, int totalColors)
    {
        ImageFormat = imageFormat;
        Width = imageWidth;
        Height = imageHeight;
        TotalColors = totalColors;
    }

    public float Ratio => (float)Width / (float)Height;

    public bool IsWebOptimizedFormat() => ImageFormat.IsWebOptimized;

    /// <summary>
    /// Both dimensions must meet the minimum; for example, 800x600 passes 640x480 but fails
    /// 640x700.
    /// </summary>
    public bool IsAtLeastSize(int minWidth, int minHeight) => Width >= minWidth && Height >= minHeight;

    /// <summary>
    /// Matches by type name only, so Png and Png32 count as different formats.
    /// </summary>
    public bool IsInFormat(IImageType imageFormat) => ImageFormat.StringType == imageFormat.StringType;

    public string ResolutionAsString() => Width + "x" + Height;
}
