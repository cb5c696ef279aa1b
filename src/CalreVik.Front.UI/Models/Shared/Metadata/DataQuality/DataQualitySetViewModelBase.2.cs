/*
 * Common fields for the data quality chart and gauge models, filled from one quality entry by
 * InnerLoad, which the derived Load methods call first.
 */
namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality
{
  using CalreVik.BLL.Services.DataQuality;
  using CalreVik.Framework.Extensions;
  using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
  using System;

  public abstract class DataQualitySetViewModelBase
  {
    /// <summary>
    /// The value goes through GetValueOrThrow, while the control's description is passed through
    /// the tag transformation manager for rendering before it is displayed.
    /// </summary>
    protected void InnerLoad(DataQualityEntry data, ITagTransformationManager tagTransformationManager)
    {
      this.Date = data.QualityDate;
      this.Value = data.QualityValue.GetValueOrThrow();
      this.ControlName = data.Control.GetMainLabel();

      string description = data.Control.GetDescription();
      this.ControlDescription = tagTransformationManager.ToClientValue(description, DataUsageEnum.ForRendering);
    }

    public DateTime Date { get; set; }
    public double Value { get; set; }
    public string ControlName { get; set; }
    public string ControlDescription { get; set; }
  }
}
