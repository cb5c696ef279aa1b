/*
 * Holds two domain names for test data as static strings, which are read at run time rather than
 * copied into callers like const values.
 */
namespace CalreVik.Contracts.Constants.TestData;

public static class SynergyDomainsKeys
{
    #region Platforms
    
    public static string SynergyEdition = "Synergy Edition";

    public static string SynergyFrance = "Synergy France";
    
    #endregion
}
