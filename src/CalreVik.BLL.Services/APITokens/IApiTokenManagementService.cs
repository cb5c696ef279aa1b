/*
 * Declares the contract for listing a user's API tokens, generating one from an
 * EncryptApiTokenModel, revoking one or several by id, and checking a token for an action.
 */
using CalreVik.Contracts.Constants.API;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.APITokens
{
    public interface IApiTokenManagementService
    {
        /// <summary>
        /// All three include flags default to false.
        /// </summary>
        List<DecryptApiTokenModel> GetApiTokenForUser(long userId, bool includeExpired = false, bool includeRevoked = false, bool includeExtensionUsage = false);
        ApiTokenManagementServiceResult GenerateApiToken(EncryptApiTokenModel apiTokenModel);
        ApiTokenManagementServiceResult RevokeApiToken(long apiTokenId);
        ApiTokenManagementServiceResult RevokeApiTokenList(List<long> apiTokenIds);
        /// <summary>
        /// Takes the token name and value with the requested ApiAction and a separate extension
        /// flag, and answers with a TokenAccessResult instead of a bool.
        /// </summary>
        TokenAccessResult IsValid(string tokenName, string token, ApiAction action, bool forExtension);
    }
}
