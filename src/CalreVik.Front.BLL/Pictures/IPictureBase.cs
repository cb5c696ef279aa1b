/*
 * Shared contract for picture services: it copies an uploaded file in a given format, optionally
 * under a new name, and reports a PictureUpdateResult. It also exposes default and destination
 * paths.
 */
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.Pictures;

public interface IPictureBase
{
    PictureUpdateResult CopyPicture(IFormFile file, PictureFormat pictureFormat, string destFileName = null);
    bool HaveDefaultPicture(string pictureName);

    string PictureDestinationPath { get;}
    string DefaultPicturePath { get; }
    string GetPictureName(IFormFile picture);
}
