/*
 * Holds a single prefix that ends in an underscore, so appending a suffix builds a key.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public static class TranslationLabelConsts
    {
        public const string PrefixLabelLinkLabelDisplayMode = "labelForLinkLabelDisplayMode_";
    }
}
