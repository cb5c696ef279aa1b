/*
 * Format templates for menu entry keys; string.Format(MetadataTypeMenu, "A", "B") gives
 * "AdvancedModule_A_B".
 */
namespace CalreVik.Contracts.Constants.ApplicationFeatures
{
    public class MenuEntriesTemplates
    {
        public MenuEntriesTemplates()
        {
            
        }
        public static string MetadataCategoryMenu = "AdvancedModule_{0}";
        public static string MetadataTypeMenu = "AdvancedModule_{0}_{1}";
    }
}
