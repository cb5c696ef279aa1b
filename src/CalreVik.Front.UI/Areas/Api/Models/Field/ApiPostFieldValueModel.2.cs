/*
 * Input pair of a field id and a raw text value for it.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiPostFieldValueModel
    {
        public long? FieldId { get; set; }

        public string? Value { get; set; }
    }
}
