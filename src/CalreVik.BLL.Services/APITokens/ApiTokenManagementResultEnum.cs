/*
 * Lists the outcomes an API token add or revoke can report. Each member carries a
 * LocalizedDescription with the resource group "Enum.ApiTokenManagementResult" and a message key,
 * so any result can be shown as a localized message.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.APITokens
{
    public enum ApiTokenManagementResultEnum
    {
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageAddApiTokenSuccess")]
        AddSuccess,
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageAddApiTokenError")]
        AddError,
        /// <summary>
        /// Besides AddError, adding can fail on the token name's length, on its characters, or
        /// because the token already exists.
        /// </summary>
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageApiTokenNameInvalidLength")]
        TokenNameInvalidLength,
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageApiTokenNameInvalidChar")]
        TokenNameInvalidChar,
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageApiTokenAlreadyExist")]
        AlreadyExists,
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageRevokeApiTokenSuccess")]
        RevokeSuccess,
        [LocalizedDescription("Enum.ApiTokenManagementResult", "messageRevokeApiTokenError")]
        RevokeError
    }
}
