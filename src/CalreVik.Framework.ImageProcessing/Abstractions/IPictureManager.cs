/*
 * Contract for decoding an in-memory picture into a PictureInfo, and for checking whether a file
 * is a readable image. The check can be limited to a set of allowed image types; a null set lets
 * any type pass.
 */
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing.Abstractions;

/// <summary>
/// Reads pictures and verifies their formats.
/// </summary>
public interface IPictureManager
{
    bool VerifyIsPicture(IMemoryFile pictureFile, IEnumerable<IImageType> allowedFormats = null!);
    bool VerifyIsPicture(IMemoryFile pictureFile, out PictureInfo picture, IEnumerable<IImageType> allowedFormats = null!);
    PictureInfo ReadPicture(IMemoryFile pictureFile);
}
