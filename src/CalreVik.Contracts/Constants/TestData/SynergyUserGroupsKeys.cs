/*
 * Holds nine user group names for test data as static strings.
 */
namespace CalreVik.Contracts.Constants.TestData;

public static class SynergyUserGroupsKeys
{
    #region Platforms
    
    public static string SynergyGroup = "Synergy Group";
    
    /// <summary>
    /// Same text as the domain constant of the same name in SynergyDomainsKeys, and the France
    /// group likewise matches its domain counterpart.
    /// </summary>
    public static string SynergyEdition = "Synergy Edition";

    /// <summary>
    /// Sub-groups put their kind in parentheses after the base group text, e.g. "(Admin)".
    /// </summary>
    public static string SynergyEdtInterns = "Synergy Edition (Internal)";

    public static string SynergyEdtExterns = "Synergy Edition (External)";

    public static string SynergyEdtAdmin = "Synergy Edition (Admin)";

    public static string SynergyFrance = "Synergy France";
    
    public static string SynergyFrTMA = "Synergy France TMA";
    
    public static string SynergyFrTrade = "Synergy France Trade";

    public static string SynergyCopil = "Synergy France Copil";
    
    #endregion
}
