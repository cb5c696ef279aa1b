/*
 * Lists of the predefined types grouped by family, rebuilt on every property read.
 * GetAllWebFormats joins both groups with Union, which compares entries by reference.
 */
namespace CalreVik.Framework.ImageProcessing.ImageTypes;

public class ImageTypeGroups
{
    public static IEnumerable<IImageType> AllJpgFormats => new List<IImageType> { ImageTypeDefinitions.Jpg, ImageTypeDefinitions.Jpeg };

    public static IEnumerable<IImageType> AllPngFormats =>
        new List<IImageType> { ImageTypeDefinitions.Png, ImageTypeDefinitions.Png00, ImageTypeDefinitions.Png8, ImageTypeDefinitions.Png24, ImageTypeDefinitions.Png32, ImageTypeDefinitions.Png48, ImageTypeDefinitions.Png64 };

    public static IEnumerable<IImageType> GetAllWebFormats() => AllJpgFormats.Union(AllPngFormats);
}
