namespace CalreVik.BLL.Services.APITokens
{
    /// <summary>
    /// Keys and salt of the API tokens. The real values are secrets kept out of the source, so these
    /// are placeholders: no token can be signed or read with them until they are supplied.
    /// </summary>
    internal static class ApiKeys
    {
        public static string GetPrivateKey => "-----BEGIN RSA PRIVATE KEY-----\r\n<API_TOKEN_PRIVATE_KEY_PLACEHOLDER>\r\n-----END RSA PRIVATE KEY-----";

        public static string GetPublicKey => "-----BEGIN PUBLIC KEY-----\r\n<API_TOKEN_PUBLIC_KEY_PLACEHOLDER>\r\n-----END PUBLIC KEY-----";

        public static string GetSalt => "<API_TOKEN_SALT_PLACEHOLDER>";

        public static string GetExtensionTokenKey => "<API_TOKEN_EXTENSION_KEY_PLACEHOLDER>";
    }
}
