/*
 * Minimal metadata type view; Order -2 serializes Id and Label before properties with default
 * order, including those added by subclasses.
 */
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.MetadataType
{
    public class ApiMetadataTypeListItemModel
    {
        [JsonProperty(Order = -2)]
        public long? Id { get; set; }

        [JsonProperty(Order = -2)]
        public string? Label { get; set; }
    }
}
