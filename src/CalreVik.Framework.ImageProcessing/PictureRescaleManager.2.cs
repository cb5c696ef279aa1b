/*
 * Resizes a picture onto a canvas of exactly the requested size, filled with a background color,
 * and centers the scaled image on it. The method checks the arguments, names the output, reads the
 * source metadata through IPictureManager and refuses sources that CanRescaleToSize rejects. It
 * then scales, composites and writes the result in the target format at quality 80.
 */
using NLog;
using System;
using System.IO;
using CalreVik.Framework.ImageProcessing.ImageTypes;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.FileSystem.Types;
using ImageMagick;

namespace CalreVik.Framework.ImageProcessing;

public class PictureRescaleManager : IPictureRescaleManager
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly IPictureManager _pictureManager;

    public PictureRescaleManager(IPictureManager pictureManager)
    {
        _pictureManager = pictureManager;
    }

    public IMemoryFile ResizePreserveRatio(IMemoryFile picture, PictureFormat pictureFormat, string? newName = null, string fillColorHex = "#ffffffff")
    {
        // Both sides of the target must be at least 2 pixels.
        if (pictureFormat.Width < 2 || pictureFormat.Height < 2)
            throw new ArgumentException("Invalid width or height");

        if (string.IsNullOrWhiteSpace(newName))
            newName = Path.GetFileNameWithoutExtension(picture.Filename) + pictureFormat.ResolutionAsString() + Path.GetExtension(picture.Filename);
        // The extension is replaced by the target type's, so a JPEG target gives photo800x600.jpg;
        // this runs outside the try, so an unsupported type surfaces unwrapped.
        newName = Path.ChangeExtension(newName, pictureFormat.Type.Extension);

        MagickColor fill;
        try
        {
            fill = new MagickColor(fillColorHex);
        }
        catch (Exception e)
        {
            throw new ArgumentException("Unable to process the color " + fillColorHex + " as a valid color", e);
        }

        try
        {
            var stream = picture.FileContent;
            stream.Position = 0;

            var originalPicture = _pictureManager.ReadPicture(picture);

            // ReadPicture has consumed the stream, so it is rewound again before the second
            // decode.
            stream.Position = 0;

            using (var image = new MagickImage(stream))
            {
                Logger.Debug("Original size of image : " + originalPicture.ResolutionAsString() + ", requested size : " + pictureFormat.ResolutionAsString());

                if (!CanRescaleToSize(originalPicture, pictureFormat))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.TECHNICAL_EXCEPTION, "Unable to rescale " + picture.Filename + " : the original image is too little compared to requested size, the computed image will be extremely pixelized");
                }

                var newSize = new MagickGeometry((uint)pictureFormat.Width, (uint)pictureFormat.Height);

                var originalRatio = (double)image.Width / (double)image.Height;
                var requestedRatio = pictureFormat.Ratio;

                // Ratios within 0.05 are stretched exactly to the target size, while other ratios
                // are fitted inside the target box. For example, a 1000x1000 source with an
                // 800x600 target becomes 600x600.
                if (Math.Abs(originalRatio - requestedRatio) < 0.05)
                {
                    Logger.Info("Original image aspect ratio is " + originalRatio + " which is very close of requested aspect ratio, the image will be directly rescaled to requested size.");
                    newSize.IgnoreAspectRatio = true;
                }
                else
                {
                    Logger.Info("Original aspect ratio : " + originalRatio + ", requested aspect ratio : " + requestedRatio);
                    newSize.IgnoreAspectRatio = false;
                }

                image.Resize(newSize);

                Logger.Debug("Actual computed size for existing image : " + pictureFormat.ResolutionAsString());

                using (var container =
                        new MagickImage(fill, (uint)pictureFormat.Width, (uint)pictureFormat.Height))
                {
                    // The image is centered on the canvas: in the 600x600 example, x is
                    // (800-600)/2 = 100 and y is 0, and the fill color shows in both side bands.
                    var x = (pictureFormat.Width - image.Width) / 2;
                    var y = (pictureFormat.Height - image.Height) / 2;

                    Logger.Debug("X/Y position of rescaled image inside container : " + x + "," + y);

                    new ImageMagick.Drawing.Drawables()
                        .Composite(x, y, CompositeOperator.Over, image)
                        .Draw(container);

                    var newStream = new MemoryStream();
                    container.Quality = 80;
                    // The output format comes from the target type's name, so a Png32 target
                    // writes 32-bit PNG data.
                    container.Write(newStream, EnumTools.Parse<MagickFormat>(pictureFormat.Type.StringType));
                    // Write leaves the new stream positioned at its end; readers in this code,
                    // such as ReadPicture, reset Position before reading.
                    return new MemoryFile(newName, null, newStream);
                }
            }
        }
        catch (TechnicalException)
        {
            // The too-small error and errors from ReadPicture keep their own codes, whereas any
            // other failure is wrapped below.
            throw;
        }
        catch (Exception e)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.TECHNICAL_EXCEPTION, "Unable to process the resizing operation on image " + picture.Filename, e);
        }
    }

    public bool CanRescaleToSize(PictureInfo originalImage, IHasResolution size)
    {
        // The source must reach at least a third of each target side. For example, a target of
        // 800x600 needs at least 266.7x200, so 300x200 passes and 250x200 fails.
        var bigEnough = (originalImage.Width >= size.Width / 3f) && (originalImage.Height >= size.Height / 3f);
        // The ratios must differ by less than 1: for example, 1.5 against 1.333 passes, while 2.5
        // against 1.333 fails.
        var goodRatio = Math.Abs(originalImage.Ratio - size.Ratio) < 1;

        Logger.Debug("CanRescaleToSize : bigEnough : " + bigEnough + ", goodRatio : " + goodRatio);

        return bigEnough && goodRatio;
    }
}
