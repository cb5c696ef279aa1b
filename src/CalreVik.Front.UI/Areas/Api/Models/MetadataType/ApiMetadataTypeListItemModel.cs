/*
 * Minimal metadata type list entry; Order -2 makes Newtonsoft.Json write Id and Label ahead of
 * properties without an explicit order.
 */
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Domain;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.MetadataType
{
	public class ApiMetadataTypeListItemModel
	{
		[JsonProperty(Order = -2)]
		public long? Id { get; set; }

		[JsonProperty(Order = -2)]
		public string Label { get; set; }
	}
}
