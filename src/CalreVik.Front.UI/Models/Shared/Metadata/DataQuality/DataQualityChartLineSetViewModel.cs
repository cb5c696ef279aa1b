/*
 * Chart line set for data quality: Load passes the entry and the tag transformation manager
 * straight to the base class's InnerLoad and adds no behaviour of its own.
 */
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.DataQuality;

namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality
{
    public class DataQualityChartLineSetViewModel : DataQualitySetViewModelBase
    {
        public void Load(DataQualityEntry data, ITagTransformationManager tagTransformationManager)
        {
            InnerLoad(data, tagTransformationManager);
        }
    }
}
