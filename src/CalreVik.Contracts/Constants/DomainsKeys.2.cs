/*
 * Two domain names, kept as assignable static strings rather than constants.
 */
namespace CalreVik.Contracts.Constants
{
    public static class DomainsKeys
    {
        public static string Common = "Common";
        public static string Custom = "Custom";
    }
}
