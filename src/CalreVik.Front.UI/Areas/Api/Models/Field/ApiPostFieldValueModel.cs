/*
 * Carries one posted field value, made of an optional field ID and a raw string value.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiPostFieldValueModel
    {
        public long? FieldId { get; set; }
        public string Value { get; set; }

        public ApiPostFieldValueModel()
        {
        }
    }
}
