/*
 * Fixed values for API token names: a 20-character length cap, a set of characters a name may not
 * contain, and the single characters '#' and '0'.
 */
namespace CalreVik.Contracts.Constants.API
{
    public class ApiTokenPropertiesConsts
    {
        public const char CharCompletingTokenName = '#';
        public const char CharCompletingUserId = '0';
        public const int MaxLengthTokenName = 20;
        public const string InvalidCharForTokenName = "$£€$/*+=@,?;.:!§<>|\"'";
        public const string ApiTokenNameExtension = "Extension";
    }
}
