/*
 * Metadata read from a loaded image: its format, its size and its color count. IsInFormat compares
 * the exact format names, so a Png32 file does not match the plain Png type, whereas
 * IsWebOptimizedFormat accepts either. IsAtLeastSize is inclusive, so 800x600 passes a check for
 * 800x600.
 */
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing
{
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

        public bool IsWebOptimizedFormat()
        {
            return ImageFormat.IsWebOptimized;
        }

        public bool IsAtLeastSize(int minWidth, int minHeight)
        {
            return Width >= minWidth && Height >= minHeight;
        }

        public bool IsInFormat(IImageType imageFormat)
        {
            return ImageFormat.StringType == imageFormat.StringType;
        }

        public string ResolutionAsString()
        {
            return $"{Width}x{Height}";
        }
    }
}
