/*
 * Loads a file's bytes with ImageMagick and turns the decoded format, size and color count into a
 * PictureInfo. ReadPicture wraps every failure in a TechnicalException. VerifyIsPicture catches
 * exactly that type, logs it, and reports false with a null picture; it also reports false when
 * the format is not in the allowed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <remarks>SVG are not opened !</remarks>
    public bool VerifyIsPicture(IMemoryFile pictureFile, IEnumerable<IImageType>? allowedFormats = null)
    {
        // The picture info is discarded and only the verdict is returned.
        return VerifyIsPicture(pictureFile, out _, allowedFormats);
    }

    /// <remarks>SVG are not opened !</remarks>
    public bool VerifyIsPicture(IMemoryFile pictureFile, out PictureInfo? picture,
        IEnumerable<IImageType>? allowedFormats = null)
    {
        try
        {
            var loadedPicture = ReadPicture(pictureFile);

            // A null list accepts any format, while an empty list rejects every file.
            if (allowedFormats != null && !allowedFormats.Any(f => loadedPicture.IsInFormat(f)))
            {
                picture = null;
                return false;
            }

            picture = loadedPicture;
            return true;
        }
        catch (TechnicalException e)
        {
            Logger.Info(e);
            picture = null;
            return false;
        }
    }

    public PictureInfo ReadPicture(IMemoryFile pictureFile)
    {
        try
        {
            var stream = pictureFile.FileContent;
            // The stream may already have been read by an earlier caller, so decoding starts again
            // from the beginning.
            stream.Position = 0;
            using (var imageReader = new MagickImage(stream))
            {
                var loadedFormat = imageReader.Format;

                return new PictureInfo(
                    new ImageType(loadedFormat.ToString()),
                    (int)imageReader.Width,
                    (int)imageReader.Height,
                    (int)imageReader.TotalColors);
            }
        }
        catch (Exception e)
        {
            // Catching every exception here is what lets VerifyIsPicture rely on catching
            // TechnicalException alone.
            throw new TechnicalException(TechnicalExceptionCodesEnum.PHOTO_CANNOT_BE_VERIFIED, $"Unable to process the file {pictureFile.Filename} as a valid picture", e);
        }
    }
}
