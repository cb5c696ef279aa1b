/*
 * Data type view of a field; it adds nothing to the base model.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiFieldDataTypeModel : ApiModelBase
    {
    }
}
