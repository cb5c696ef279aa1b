/*
 * Produces comparison keys from text by lowercasing, stripping HTML while keeping link targets,
 * collapsing whitespace and double quotes, then trimming and removing diacritics. A separate
 * method collapses repeated spaces.
 */
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace CalreVik.Framework.Helpers
{
    public static class StringNormalizationTools
    {
        /// <summary>
        /// Normalizes the string sor that it can be used for comparison
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public static string NormalizeStringForComparison(string input)
        {
            // Order matters: tags are stripped before quotes collapse, so the quoted href values
            // CleanHTMLTags keeps lose their quotes at the next step.
            string normalizedString = StringTools.RemoveDiacritics(
                StringTools.SafeTrim(
                    NormalizeUnsignificantChar(
                        StringHtmlTools.CleanHTMLTags(
                            input?.ToLowerInvariant(),
                            preserveLinks: true
                        )
                    )
                )
            );
            return normalizedString;
        }

        private static string NormalizeUnsignificantChar(string input)
        {
            if (string.IsNullOrEmpty(input)) return input;

            var resultBuilder = new StringBuilder();
            for (var index = 0; index < input.Length; index++)
            {
                var currentChar = input[index];
                var isUnsignificant = IsUnsignificantChar(currentChar);
                // A significant character is always kept. An insignificant one becomes a single
                // space only when it follows a significant one, so a leading run vanishes and
                // inner or trailing runs shrink to one space: '  "a"  b' becomes 'a b'.
                if(!isUnsignificant || (index != 0 && !IsUnsignificantChar(input[index-1])))
                {
                    if (isUnsignificant)
                    {
                        resultBuilder.Append(' ');
                    }
                    else
                    {
                        resultBuilder.Append(currentChar);
                    }
                }
            }
            return resultBuilder.ToString();
        }

        /// <summary>
        /// Removes duplicate spaces from a string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string NormalizeUnnecessarySpaces(this string input)
        {
            if (string.IsNullOrEmpty(input)) return input;

            // Only ' ' is trimmed and collapsed, while tabs and newlines stay, so "  a   b "
            // becomes "a b".
            input = input.Trim(' ');
            var regex = new Regex("[ ]{2,}");
            if(regex.Matches(input).Count > 0)
            {
                return regex.Replace(input, (x) => " ");
            }
            
            return input;

        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool IsUnsignificantChar(char character)
        {
            // Double quotes count as insignificant, along with every whitespace character.
            return character == ' ' || char.IsWhiteSpace(character) || character == '"';
        }
        
    }
}
