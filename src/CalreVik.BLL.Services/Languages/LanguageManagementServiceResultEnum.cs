/*
 * Result codes for activating and disabling languages and for default-language changes. Each
 * carries a LocalizedDescription key in the EnumLanguageManagementResult group that matches the
 * member name.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Languages
{
    /// <summary>
    /// Values 0 to 3 are plain success and error pairs, and 4 to 6 are refusals involving the
    /// default language.
    /// </summary>
    public enum LanguageManagementServiceResultEnum
    {
        [LocalizedDescription("EnumLanguageManagementResult", "ActivateSuccess")]
        ActivateSuccess = 0,
        [LocalizedDescription("EnumLanguageManagementResult", "ActivateError")]
        ActivateError = 1,

        [LocalizedDescription("EnumLanguageManagementResult", "DisableSuccess")]
        DisableSuccess = 2,
        [LocalizedDescription("EnumLanguageManagementResult", "DisableError")]
        DisableError = 3,
        [LocalizedDescription("EnumLanguageManagementResult", "NotPossibleDisableDefaultLanguage")]
        NotPossibleDisableDefaultLanguage = 4,

        [LocalizedDescription("EnumLanguageManagementResult", "NotPossibleEditDefaultLanguage")]
        NotPossibleEditDefaultLanguage = 5,
        [LocalizedDescription("EnumLanguageManagementResult", "NotPossibleChangeDefaultLanguageWithContent")]
        NotPossibleChangeDefaultLanguageWithContent = 6,

        /// <summary>
        /// Highest value, 7; add new members after it so that existing numeric values stay stable.
        /// </summary>
        [LocalizedDescription("EnumLanguageManagementResult", "ChangeDefaultLanguageSuccess")]
        ChangeDefaultLanguageSuccess = 7
    }
}
