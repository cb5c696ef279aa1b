/*
 * Names an image format, says whether it is web-friendly, and gives its extension.
 */
namespace CalreVik.Framework.ImageProcessing.ImageTypes
{
    public interface IImageType
    {
        string StringType { get; }
        bool IsWebOptimized { get; }
        string Extension { get; }
    }
}
