namespace CalreVik.Framework.ImageProcessing.Abstractions
{
    /// <summary>
    /// A target picture format: a resolution and an image type
    /// </summary>
    public interface IPictureFormat : IHasResolution, IHasPictureType
    {
    }
}
