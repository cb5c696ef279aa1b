/*
 * Menu key templates filled with string.Format; for example, MetadataTypeMenu with 'A' and 'B'
 * gives 'AdvancedModule_A_B'.
 */
namespace CalreVik.Contracts.Constants.ApplicationFeatures
{
    public class MenuEntriesTemplates
    {
        public static string MetadataCategoryMenu = "AdvancedModule_{0}";
        public static string MetadataTypeMenu = "AdvancedModule_{0}_{1}";
    }
}
