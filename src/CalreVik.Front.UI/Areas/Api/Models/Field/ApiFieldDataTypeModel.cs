/*
 * API model for a field data type, with no members of its own.
 */
using CalreVik.Front.UI.Areas.Api.Models.Domain;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
	public class ApiFieldDataTypeModel : ApiModelBase
	{
	}
}
