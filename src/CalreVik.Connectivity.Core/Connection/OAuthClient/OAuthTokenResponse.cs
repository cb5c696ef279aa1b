/*
 * Maps a token response body through System.Text.Json using its snake_case field names. ExpiresIn
 * is the token lifetime in seconds.
 */
using System.Text.Json.Serialization;

namespace CalreVik.Connectivity.Core.Connection.OAuthClient
{
    public class OAuthTokenResponse
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("token_type")]
        public string TokenType { get; set; }

        [JsonPropertyName("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
