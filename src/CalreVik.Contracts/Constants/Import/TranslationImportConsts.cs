namespace CalreVik.Contracts.Constants.Import
{
    /// <summary>
    /// Callers copy these values at compile time and must be rebuilt to see a change.
    /// </summary>
    public static class TranslationImportConsts
    {
        public const string Translation = "Translation";
        public const string DefaultLanguage = "DefaultLanguage";
    }
}
