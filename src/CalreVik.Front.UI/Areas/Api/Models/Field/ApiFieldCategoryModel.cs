/*
 * API model for a field category, adding a visibility flag.
 */
using CalreVik.Front.UI.Areas.Api.Models.Domain;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
	public class ApiFieldCategoryModel : ApiModelBase
	{
		public bool IsVisible { get; set; }
	}
}
