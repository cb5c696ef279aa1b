/*
 * Feature category keys held as string constants. Every value equals its own constant name except
 * Development.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalreVik.Contracts.Constants.ApplicationFeatures
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class ApplicationFeatureCategoriesKeys
    {
        public const string Import_CSV = "Import_CSV";
        public const string Import_BDD = "Import_BDD";
        public const string Import_ETL = "Import_ETL";
        public const string Import_Datavizualisation = "Import_Datavizualisation";
        public const string Administration_Security = "Administration_Security";
        public const string Administration_Customization = "Administration_Customization";
        public const string Administration_Parameter = "Administration_Parameter";
        public const string Administration_Information = "Administration_Information";
        public const string Administration_Advanced = "Administration_Advanced";
        public const string Management_General = "Management_General";
        public const string Features_Access = "Features_Access";
        /// <summary>
        /// These four keys all begin with the Features_Access value, so a prefix test on
        /// 'Features_Access' matches them as well as Features_Access itself.
        /// </summary>
        public const string Features_Access_Tags = "Features_Access_Tags";
        public const string Features_Access_Tasks = "Features_Access_Tasks";
        public const string Features_Access_Comments = "Features_Access_Comments";
        public const string Features_Access_ImpactAnalysis = "Features_Access_ImpactAnalysis";
        public const string Documentation = "Documentation";
        /// <summary>
        /// Lower-case 'development' is the only value that differs from its name, so any
        /// case-sensitive comparison must use it exactly as written.
        /// </summary>
        public const string Development = "development";
    }
}
