/*
 * Exposes the image type a picture format will be written as.
 */
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing.Abstractions
{
    public interface IHasPictureType
    {
        IImageType Type { get; }
    }
}
