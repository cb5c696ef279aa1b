/*
 * Shared base for API models: Id, InternalName and Label carry JSON Order -2, so Newtonsoft.Json
 * writes them before derived properties that set no order, while the serialize mode never reaches
 * the JSON.
 */
using CalreVik.Front.BLL.Api;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models
{
    public abstract class ApiModelBase
    {
        [JsonProperty(Order = -2)]
        public long? Id { get; set; }
        [JsonProperty(Order = -2)]
        public string InternalName { get; set; }
        [JsonProperty(Order = -2)]
        public string Label { get; set; }
        [JsonIgnore]
        public ApiSerializePropertyModeEnum SerializePropertyModeEnum { get; set; }
    }
}
