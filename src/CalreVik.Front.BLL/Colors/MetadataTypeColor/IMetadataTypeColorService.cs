/*
 * Colour service that also returns a colour string for a given metadata type.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Colors.MetadataTypeColor
{
    public interface IMetadataTypeColorService : IColorBase
    {
        string GetMetadataTypeColor(MetadataType metadataType);
    }
}
