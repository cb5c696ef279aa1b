/*
 * View model for one data quality series drawn as a line chart; Load fills it through the shared
 * base loader.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality
{
  using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
  using CalreVik.BLL.Services.DataQuality;

  public class DataQualityChartLineSetViewModel : DataQualitySetViewModelBase
  {
    public void Load(DataQualityEntry data, ITagTransformationManager tagTransformationManager)
    {
      this.InnerLoad(data, tagTransformationManager);
    }
  }
}
