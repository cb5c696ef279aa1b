/*
 * Pairs a field label with the text shown for its value in a history entry.
 */
namespace CalreVik.BLL.Services.Historical
{
    public class FieldsAndFieldValuesHistory
    {
        public string FieldValue { get; set; }
        public string FieldLabel { get; set; }
    }
}
