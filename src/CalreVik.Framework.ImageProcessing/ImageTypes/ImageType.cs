/*
 * Wraps an ImageMagick format value as an IImageType, built either from the enum value or by
 * parsing its name. StringType is the enum name. Both the web-optimised flag and the file
 * extension are decided by comparing that name: Jpg and Jpeg map to ".jpg", and any name starting
 * with "Png" maps to ".png".
 */
using ImageMagick;
using CalreVik.Framework.Helpers;

namespace CalreVik.Framework.ImageProcessing.ImageTypes;

/// <summary>
/// Represents an image file type.
/// </summary>
internal class ImageType : IImageType
{
    internal MagickFormat MagickFormatType
    {
        get; set;
    }

    public string StringType => MagickFormatType.ToString();

    public bool IsWebOptimized => StringType == MagickFormat.Jpg.ToString() || StringType == MagickFormat.Jpeg.ToString() || StringType.StartsWith("Png");

    public string Extension
    {
        get
        {
            if (StringType == MagickFormat.Jpg.ToString() || StringType == MagickFormat.Jpeg.ToString())
            {
                return ".jpg";
            }

            if (StringType.StartsWith("Png"))
            {
                return ".png";
            }

            // Any other format, for example Gif, has no extension here. Reading this property
            // throws, which makes the resizer fail for such target types.
            throw new NotImplementedException("Not (yet) handled image type : " + StringType);
        }
    }

    internal ImageType(string imageType)
    {
        try
        {
            MagickFormatType = EnumTools.Parse<MagickFormat>(imageType);
        }
        catch (Exception e)
        {
            // Every parse failure, whatever its kind, surfaces as an ArgumentException that
            // carries the rejected text.
            throw new ArgumentException("Unable to parse the string format as a valid format : " + imageType, e);
        }
    }

    internal ImageType(MagickFormat imageType)
    {
        MagickFormatType = imageType;
    }
}
