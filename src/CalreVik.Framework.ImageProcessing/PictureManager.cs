/*
 * Decodes in-memory files with ImageMagick into PictureInfo and turns decoding into a yes/no
 * check. ReadPicture rewinds the stream, decodes the image to read its format, size and colour
 * count, and wraps any failure in a TechnicalException. VerifyIsPicture calls ReadPicture and
 * treats that exception as "not a picture". It also rejects types that are outside the allowed
 * list.
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.ImageProcessing.ImageTypes;
using ImageMagick;
using NLog;

namespace CalreVik.Framework.ImageProcessing;

public class PictureManager : IPictureManager
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public bool VerifyIsPicture(IMemoryFile pictureFile, IEnumerable<IImageType> allowedFormats = null!) =>
        VerifyIsPicture(pictureFile, out _, allowedFormats);

    public bool VerifyIsPicture(IMemoryFile pictureFile, out PictureInfo? picture, IEnumerable<IImageType> allowedFormats = null!)
    {
        try
        {
            var loadedPicture = ReadPicture(pictureFile);

            // The type must match one entry by name. A null list accepts every decodable type,
            // while an empty list rejects all of them.
            if (allowedFormats is not null && !allowedFormats.Any(f => loadedPicture.IsInFormat(f)))
            {
                picture = null;

                return false;
            }

            picture = loadedPicture;

            return true;
        }
        catch (TechnicalException e)
        {
            // Only decoding failures are absorbed here; other exceptions propagate.
            Logger.Info(e);

            picture = null;

            return false;
        }
    }

    public PictureInfo ReadPicture(IMemoryFile pictureFile)
    {
        try
        {
            var fileStreamOriginal = pictureFile.FileContent;

            // Rewinds so that a stream already read by an earlier call is decoded from its start.
            fileStreamOriginal.Position = 0;

            using var image = new MagickImage(fileStreamOriginal);

            var pictureInfo = new PictureInfo(new ImageType(image.Format.ToString()), image.Width, image.Height, image.TotalColors);

            return pictureInfo;
        }
        catch (Exception e)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_PROCESS, "Unable to process the file " + pictureFile.Filename + " as a valid picture", e);
        }
    }
}
