/*
 * Requests an OAuth client-credentials token. ClientId and ClientSecret go in an HTTP Basic
 * Authorization header, and the grant type and scope go in a form body posted to TokenEndpoint.
 * The raw JSON response is returned.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CalreVik.Connectivity.Core.Connection.OAuthClient
{
    public class OAuthClient
    {
        private readonly HttpClient _httpClient;

        public OAuthClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<string> GetTokenAsync(OAuthParameter parameter)
        {
            // Encode client_id and client_secret in Base64
            var credentials = Convert.ToBase64String(
                Encoding.UTF8.GetBytes($"{parameter.ClientId}:{parameter.ClientSecret}")
            );
            
            // This is set on the injected client's default headers, so the Basic credentials go
            // out with every later request through that HttpClient until replaced.
            _httpClient.DefaultRequestHeaders.Authorization = 
                new AuthenticationHeaderValue("Basic", credentials);
            
            var content = new StringContent(
                $"grant_type=client_credentials&scope={parameter.Scope}",
                Encoding.UTF8,
                "application/x-www-form-urlencoded"
            );

            // Submit for token
            var httpResponse = await _httpClient.PostAsync(parameter.TokenEndpoint, content);
            httpResponse.EnsureSuccessStatusCode();

            return await httpResponse.Content.ReadAsStringAsync();
        }
    }
}
