/*
 * Target size and output type for a resize. Ratio is width divided by height, so 1920x1080 gives
 * about 1.778; a zero height gives infinity or NaN. ResizePreserveRatio reads Type for both the
 * extension and the write format.
 */
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing
{
    public class PictureFormat : IPictureFormat, IHasResolution, IHasPictureType
    {
        public int Width { get; }
        public int Height { get; }
        public float Ratio => (float)Width / (float)Height;
        public IImageType? Type { get; }

        public PictureFormat(
            int width,
            int height,
            IImageType? type
            )
        {
            Width = width;
            Height = height;
            Type = type;
        }

        public string ResolutionAsString()
        {
            return $"{Width}x{Height}";
        }
    }
}
