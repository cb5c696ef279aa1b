/*
 * Immutable values that OAuthClient.GetTokenAsync reads to build the token request. Scope defaults
 * to "all-apis" when omitted.
 */
using System.Net.Http;

namespace CalreVik.Connectivity.Core.Connection.OAuthClient
{
    public class OAuthParameter
    {
        public string TokenEndpoint { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }
        public string Scope { get; }
        // The name under which the connectivity parameters carry the endpoint.
        public string TokenEndPoint => TokenEndpoint;

        /// <summary>
        /// No argument is checked here. A null ClientId or ClientSecret becomes an empty part of
        /// the Basic credentials string.
        /// </summary>
        public OAuthParameter(string tokenEndpoint,
            string clientId,
            string clientSecret,
            string scope = "all-apis")
        {
            TokenEndpoint = tokenEndpoint;
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
        }
    }
}
