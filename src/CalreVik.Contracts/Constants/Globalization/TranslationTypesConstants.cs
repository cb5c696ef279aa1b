namespace CalreVik.Contracts.Constants.Globalization
{
    /// <summary>
    /// Nom des types de traduction
    /// </summary>
    public class TranslationTypesConstants
    {
        /// <summary>
        /// The two translation types. Their group keys live in TranslationsKeys.KeyedElementsGroups
        /// and EntitiesGroups.
        /// </summary>
        public const string KeyedElements = "KeyedElements";
        public const string Entities = "Entities";
    }
}
