/*
 * Contract for fitting a picture into a fixed-size canvas, and for deciding whether a source is
 * large enough to do so.
 */
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing.Abstractions;

namespace CalreVik.Framework.ImageProcessing.Abstractions
{
    public interface IPictureRescaleManager
    {
        IMemoryFile ResizePreserveRatio(IMemoryFile picture, PictureFormat pictureSize, string? newName = null, string fillColorHex = "#ffffffff");
        bool CanRescaleToSize(PictureInfo originalImage, IHasResolution size);
    }
}
