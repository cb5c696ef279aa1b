/*
 * Field category view; it adds a visibility flag to the shared base model.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiFieldCategoryModel : ApiModelBase
    {
        public bool IsVisible { get; set; }
    }
}
