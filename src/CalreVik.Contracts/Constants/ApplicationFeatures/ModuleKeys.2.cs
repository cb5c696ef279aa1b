/*
 * Two module identifiers; the AdvancedModule text also starts both MenuEntriesTemplates patterns.
 */
namespace CalreVik.Contracts.Constants.ApplicationFeatures
{
    public class ModuleKeys
    {
        public const string Portal = "Portal";
        public const string AdvancedModule = "AdvancedModule";
    }
}
