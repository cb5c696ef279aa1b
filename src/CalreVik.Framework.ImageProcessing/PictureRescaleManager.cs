/*
 * Resizes a picture to an exact canvas size and output type, keeping its proportions by centring
 * it on a solid fill colour. ResizePreserveRatio validates the request, derives the output name,
 * reads the source size through the injected IPictureManager, and refuses sources that fail
 * CanRescaleToSize. It then scales the image into the box, composites it onto a canvas and encodes
 * it.
 */
using ImageMagick;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ImageProcessing.Abstractions;
using NLog;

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
        if (pictureFormat.Width < 2 || pictureFormat.Height < 2)
        {
            throw new ArgumentException("Invalid width or height");
        }

        if (string.IsNullOrWhiteSpace(newName))
        {
            //if no new name is specified, we use the original name with added size in it (ie myImage512x512.png)
            newName = Path.GetFileNameWithoutExtension(picture.Filename) + pictureFormat.ResolutionAsString() + Path.GetExtension(picture.Filename);
        }

        // The extension always becomes the target type's. For example, photo.jpeg resized to a
        // 512x512 Png format becomes photo512x512.png. This call runs outside the try, so for
        // unsupported types the exception reaches the caller unwrapped.
        newName = Path.ChangeExtension(newName, pictureFormat.Type.Extension);

        MagickColor color;

        try
        {
            color = new MagickColor(fillColorHex);
        }
        catch (Exception e)
        {
            throw new ArgumentException("Unable to process the color " + fillColorHex + " as a valid color", e);
        }

        try
        {
            var fileStreamOriginal = picture.FileContent;
            fileStreamOriginal.Position = 0;

            var originalSizePicture = _pictureManager.ReadPicture(picture);

            // The previous decode moved the stream position, so the stream must be rewound before
            // decoding it again.
            fileStreamOriginal.Position = 0;

            using var image = new MagickImage(fileStreamOriginal);

            Logger.Debug("Original size of image : " + originalSizePicture.ResolutionAsString() + ", requested size : " + pictureFormat.ResolutionAsString());

            if (!CanRescaleToSize(originalSizePicture, pictureFormat))
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.IMAGE_NOT_CORRECT, "Unable to rescale " + picture.Filename + " : the original image is too "
                                                                                                                                     + "little compared to requested size, the computed image will be extremely pixelized");
            }

            var geometry = new MagickGeometry(pictureFormat.Width, pictureFormat.Height);

            var calculatedRatio = (double)image.Width / (double)image.Height;
            var requestedRatio = pictureFormat.Ratio;

            // When the ratios differ by less than 0.05, for example a 1.33 source against a
            // requested 1.35, the image is stretched to fill the box exactly. Otherwise it is
            // fitted inside the box, leaving bands of fill colour.
            if (Math.Abs(calculatedRatio - requestedRatio) < 0.05)
            {
                Logger.Info("Original image aspect ratio is " + calculatedRatio + " which is very close of requested aspect ratio, the image will be directly rescaled to requested size.");
                geometry.IgnoreAspectRatio = true;
            }
            else
            {
                Logger.Info("Original aspect ratio : " + calculatedRatio + ", requested aspect ratio : " + requestedRatio);
                geometry.IgnoreAspectRatio = false;
            }

            image.Resize(geometry);

            Logger.Debug("Actual computed size for existing image : " + pictureFormat.ResolutionAsString());

            using var finalImage = new MagickImage(color, pictureFormat.Width, pictureFormat.Height);

            // Centres the scaled image; integer division drops odd remainders. For example, a
            // 512x384 image on a 512x512 canvas is placed at 0,64.
            var posX = (pictureFormat.Width - image.Width) / 2;
            var posY = (pictureFormat.Height - image.Height) / 2;

            Logger.Debug("X/Y position of rescaled image inside container : " + posX + "," + posY);

            new Drawables()
                .Composite(posX, posY, image)
                .Draw(finalImage);

            finalImage.Quality = 80;

            // The stream stays open for the returned MemoryFile. After the write, its position is
            // at the end, so readers must rewind it as this class does.
            var fileStreamOutput = new MemoryStream();

            finalImage.Write(fileStreamOutput, EnumTools.Parse<MagickFormat>(pictureFormat.Type.StringType));

            return new MemoryFile(newName, filestream: fileStreamOutput);
        }
        catch (TechnicalException)
        {
            // Size-check and ReadPicture failures are already TechnicalExceptions, so they are
            // rethrown without being wrapped again.
            throw;
        }
        catch (Exception e)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.IMAGE_NOT_CORRECT, "Unable to process the resizing operation on image " + picture.Filename, e);
        }
    }

    /// <summary>
    /// Accepts a source that is at least a third of the target in each dimension and whose ratio
    /// differs by less than 1. For example, 200x200 for 512x512 passes (200 ≥ 170.67), 160x160
    /// fails on size, and 1920x600 (ratio 3.2) for 1024x768 (ratio 1.33) fails on ratio.
    /// </summary>
    public bool CanRescaleToSize(PictureInfo originalImage, IHasResolution size)
    {
        var sizeNotTooSmall = originalImage.Width >= size.Width / 3f && originalImage.Height >= size.Height / 3f;

        var ratioNotTooBig = Math.Abs(originalImage.Ratio - size.Ratio) < 1f;
        Logger.Debug("CanRescaleToSize : bigEnough : " + sizeNotTooSmall + ", goodRatio : " + ratioNotTooBig);

        return sizeNotTooSmall && ratioNotTooBig;
    }
}
