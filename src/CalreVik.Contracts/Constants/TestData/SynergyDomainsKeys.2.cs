/*
 * Two test-data domain names, held as static strings rather than constants.
 */
namespace CalreVik.Contracts.Constants.TestData
{
    public static class SynergyDomainsKeys
    {
        public static string SynergyEdition = "Synergy Edition";
        public static string SynergyFrance = "Synergy France";
    }
}
