/*
 * Declares a lookup that returns a data quality picture string for a metadata instance.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.DependencyInjection.DataQualityPictures
{
    public interface IDataQualityPictureService
    {
        string GetDataQualityPicture(MetadataInstance metadataInstance);
    }
}
