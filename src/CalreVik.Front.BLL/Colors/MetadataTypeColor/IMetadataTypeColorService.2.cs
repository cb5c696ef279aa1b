using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Colors.MetadataTypeColor
{
    /// <summary>
    ///     Contains color related actions
    /// </summary>
    public interface IMetadataTypeColorService : IColorBase
    {
        /// <summary>
        ///     Retrieves the color related to a given metadata type
        /// </summary>
        /// <param name="metadataType">Metadata type</param>
        /// <returns>color in complete format</returns>
        string GetMetadataTypeColor(MetadataType metadataType);
    }
}
