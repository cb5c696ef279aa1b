/*
 * Request body for posting a metadata item: target domain, reference-data flag and field values,
 * with the list starting empty.
 */
using CalreVik.Front.UI.Areas.Api.Models.Field;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
	public class ApiPostMetadataModel
	{
		public long DomainId { get; set; }
		public bool IsReferenceData { get; set; }
		public List<ApiPostFieldValueModel> FieldValues { get; set; }

		public ApiPostMetadataModel() : base()
		{
			FieldValues = new List<ApiPostFieldValueModel>();
		}
	}
}
