/*
 * Exposes the read-only image type of an object that carries a picture format.
 */
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing.Abstractions;

public interface IHasPictureType
{
    public IImageType Type { get; }
}
