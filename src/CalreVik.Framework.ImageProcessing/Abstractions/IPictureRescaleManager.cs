/*
 * Contract for resizing an in-memory picture to a target size and type while keeping its
 * proportions and padding with a fill colour. It also lets callers check beforehand whether a
 * source can reach that size.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.ImageProcessing.Abstractions;

/// <summary>
/// Class that handles image resize.
/// </summary>
public interface IPictureRescaleManager
{
    IMemoryFile ResizePreserveRatio(IMemoryFile picture, PictureFormat pictureSize, string? newName = null, string fillColorHex = "#ffffffff");

    bool CanRescaleToSize(PictureInfo originalImage, IHasResolution size);
}
