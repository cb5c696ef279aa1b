/*
 * Message prefix ending in " : ", so the missing key follows directly.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public static class UIMessagesConsts
    {
        public const string MissingTranslationMessage = "Missing translation : ";
    }
}
