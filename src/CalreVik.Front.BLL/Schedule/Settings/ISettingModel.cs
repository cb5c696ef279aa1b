/*
 * Contract for one schedule setting: id, name, label, comment, a keep-existing flag, and a value
 * read by data type.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Schedule.Settings;

public interface ISettingModel
{
    public long? SettingId { get; set; }
    public string SettingName { get; set; }
    public string SettingLabel { get; set; }
    public string Comment { get; set; }

    public bool PreserveExistingValue { get; set; }
    object GetValue(DataType dataType);
}
