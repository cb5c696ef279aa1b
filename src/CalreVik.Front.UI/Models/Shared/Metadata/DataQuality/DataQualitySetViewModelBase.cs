/*
 * Base for data quality sets. InnerLoad copies the measurement date and value and the control's
 * label and description, as shared by the derived gauge view models.
 */
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Models.Shared.Metadata.DataQuality;

public abstract class DataQualitySetViewModelBase
{
    protected void InnerLoad(DataQualityEntry data, ITagTransformationManager tagTransformationManager)
    {
        Date = data.QualityDate;
        // A null quality value is rejected here through GetValueOrThrow.
        Value = data.QualityValue.GetValueOrThrow();
        ControlName = data.Control.GetMainLabel();
        var description = data.Control.GetDescription();
        // The description is converted with ToClientValue for PrintValue use before it reaches the
        // view.
        ControlDescription = tagTransformationManager.ToClientValue(description, DataUsageEnum.PrintValue);
    }

    public DateTime Date { get; set; }
    public double Value { get; set; }
    public string ControlName { get; set; }
    public string ControlDescription { get; set; }
}
