/*
 * Token settings mapped from camelCase JSON keys: secret, issuer, audience, and integer expiration
 * values for access and refresh tokens.
 */
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Api.Dto
{
    [JsonObject("tokenManagement")]
    public class TokenManagement
    {
        [JsonProperty("secret")]
        public string Secret { get; set; }

        [JsonProperty("issuer")]
        public string Issuer { get; set; }

        [JsonProperty("audience")]
        public string Audience { get; set; }

        [JsonProperty("accessExpiration")]
        public int AccessExpiration { get; set; }

        [JsonProperty("refreshExpiration")]
        public int RefreshExpiration { get; set; }
    }
}
