namespace CalreVik.Framework.ImageProcessing.ImageTypes;

/// <summary>
/// Represents an image file type.
/// </summary>
public interface IImageType
{
    String StringType { get; }
    bool IsWebOptimized { get; }
    /// <summary>
    /// ImageType returns it with a leading dot and throws outside Jpeg and Png.
    /// </summary>
    string Extension { get; }
}
