/*
 * Outcomes of an authentication attempt, each mapped to a localized description key. Disabled,
 * deleted and wrong-credential accounts all share the WrongCredentials text, so the message does
 * not tell these cases apart.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Authentication
{
    public enum AuthenticationResultEnum
    {
        [LocalizedDescriptionAttribute("Enum.AuthenticationResult", "Success")]
        Success = 0,
        [LocalizedDescriptionAttribute("Enum.AuthenticationResult", "WrongCredentials")]
        AccountDisabled = 1,
        [LocalizedDescriptionAttribute("Enum.AuthenticationResult", "WrongCredentials")]
        AccountDeleted = 2,
        [LocalizedDescriptionAttribute("Enum.AuthenticationResult", "NoRights")]
        NoRights = 3,
        [LocalizedDescriptionAttribute("Enum.AuthenticationResult", "WrongCredentials")]
        WrongCredentials = 4
    }
}
