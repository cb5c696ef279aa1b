/*
 * Holds one field's label and the value it had in a history entry.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.MetaHistories;

public class FieldsAndFieldValuesHistoryModel
{
    public string FieldLabel { get; set; }
    public string FieldValue { get; set; }
}
