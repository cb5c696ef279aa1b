/*
 * Two module key strings, each equal to its own member name.
 */
namespace CalreVik.Contracts.Constants.ApplicationFeatures
{
    public class ModuleKeys
    {
        public const string Portal = "Portal";
        public const string AdvancedModule = "AdvancedModule";

    }
}
