/*
 * Holds one prefix, so any text appended to it follows a colon and a space.
 */
namespace CalreVik.Contracts.Constants.Globalization
{
    public static class UIMessagesConsts
    {
        public const string MissingTranslationMessage = "Missing translation : ";
    }
}
