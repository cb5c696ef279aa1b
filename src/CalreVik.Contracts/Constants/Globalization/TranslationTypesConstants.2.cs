/*
 * Two translation type names as string constants, each value equal to its constant name.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public class TranslationTypesConstants
    {
        public const string KeyedElements = "KeyedElements";
        public const string Entities = "Entities";
    }
}
