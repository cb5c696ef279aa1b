/*
 * Field view extended with a value and a referenced metadata instance id.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiReferenceFieldModel : ApiFieldModel
    {
        public string? Value { get; set; }

        public long? MetadataInstanceIdReferenced { get; set; }
    }
}
