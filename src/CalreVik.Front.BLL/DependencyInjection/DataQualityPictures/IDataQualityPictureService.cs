/*
 * Contract returning a data quality picture string for a given metadata instance.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.DependencyInjection.DataQualityPictures
{
    public interface IDataQualityPictureService
    {
        string GetDataQualityPicture(MetadataInstance metadataInstance);
    }
}
