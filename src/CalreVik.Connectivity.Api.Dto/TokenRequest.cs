/*
 * Login body; Json.NET rejects deserialization unless both username and password are present and
 * non-null.
 */
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Api.Dto
{
    public class TokenRequest
    {
        [JsonProperty("username"), JsonRequired]
        public string Username { get; set; }

        [JsonProperty("password"), JsonRequired]
        public string Password { get; set; }
    }
}
