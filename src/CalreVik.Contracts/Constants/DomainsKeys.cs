namespace CalreVik.Contracts.Constants
{
    /// <summary>
    /// Domain Keys
    /// </summary>
    public static class DomainsKeys
    {
        /// <summary>
        /// The common domain
        /// </summary>
        public static string Common = "Common";

        /// <summary>
        /// The custom domain
        /// </summary>
        public static string Custom = "Custom";
    }
}
