/*
 * Shared IImageType instances, one for each JPEG and PNG variant of the ImageMagick format enum.
 * Elsewhere, types are matched by StringType, so a separately built ImageType with the same format
 * matches these.
 */
using ImageMagick;

namespace CalreVik.Framework.ImageProcessing.ImageTypes;

/// <summary>
/// Constants that represent image formats.
/// </summary>
public static class ImageTypeDefinitions
{
    public static IImageType Jpg = new ImageType(MagickFormat.Jpg);
    public static IImageType Jpeg = new ImageType(MagickFormat.Jpeg);
    public static IImageType Png = new ImageType(MagickFormat.Png);
    public static IImageType Png00 = new ImageType(MagickFormat.Png00);
    public static IImageType Png8 = new ImageType(MagickFormat.Png8);
    public static IImageType Png24 = new ImageType(MagickFormat.Png24);
    public static IImageType Png32 = new ImageType(MagickFormat.Png32);
    public static IImageType Png48 = new ImageType(MagickFormat.Png48);
    public static IImageType Png64 = new ImageType(MagickFormat.Png64);
}
