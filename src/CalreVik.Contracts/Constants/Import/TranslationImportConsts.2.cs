/*
 * Holds two import key strings, each value spelled the same as its constant name.
 */
namespace CalreVik.Contracts.Constants.Import
{
    public static class TranslationImportConsts
    {
        public const string Translation = "Translation";
        public const string DefaultLanguage = "DefaultLanguage";
    }
}
