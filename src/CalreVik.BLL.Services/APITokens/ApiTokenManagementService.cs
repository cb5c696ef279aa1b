/*
 * Issues, lists, revokes and checks API tokens for users. GenerateApiToken validates the name,
 * then either revokes the user's current extension tokens or rejects a duplicate name. It builds
 * an '@'-separated plain text from the name, user id, application id setting, expiration day and a
 * CRC32 of a salt plus the action name, encrypts it with the RSA private key and saves a row
 * without the encrypted text, which goes only to the caller. IsValid reverses this with the public
 * key and authorizes only when a stored non-revoked row, the application id, scope, name and an
 * enabled user all agree.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.Cryptography.Abstractions;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Entities.Settings;

namespace CalreVik.BLL.Services.APITokens
{
   public class ApiTokenManagementService : IApiTokenManagementService
   {
      private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();
      private readonly ICrc32HashService _crc32HashService;
      private readonly IRSACryptographyService _rsaCryptographyService;
      private readonly IApiTokenService _apiTokenService;
      private readonly IUserService _userService;
      private readonly IApplicationSettingService _applicationSettingService;

      public ApiTokenManagementService(ICrc32HashService crc32HashService, IRSACryptographyService rsaCryptographyService, IApiTokenService apiTokenService, IUserService userService, IApplicationSettingService applicationSettingService)
      {
         _crc32HashService = crc32HashService;
         _rsaCryptographyService = rsaCryptographyService;
         _apiTokenService = apiTokenService;
         _userService = userService;
         _applicationSettingService = applicationSettingService;
      }

      /// <summary>
      /// Returns the user's stored token rows as DecryptApiTokenModel without decrypting anything;
      /// the three flags are passed straight to the store and TokenId is filled from the row Id.
      /// </summary>
      public List<DecryptApiTokenModel> GetApiTokenForUser(long userId, bool includeExpired = false, bool includeRevoked = false, bool includeExtensionUsage = false)
      {
         return _apiTokenService.GetAllForUser(userId, includeExpired, includeRevoked, includeExtensionUsage).Select(MapApiTokenToDecryptApiToken).ToList();
      }

      /// <summary>
      /// Every outcome is reported through Result, and exceptions inside are logged and turned into
      /// AddError instead of being thrown. On AddSuccess, Token holds the encrypted text, which is
      /// not kept in the saved row, so this result is the only place the caller can get it.
      /// </summary>
      public ApiTokenManagementServiceResult GenerateApiToken(EncryptApiTokenModel apiTokenModel)
      {
         Logger.Info($"Generate API token for User : {apiTokenModel.UserId}");
         ApiTokenManagementServiceResult apiTokenManagementServiceResult = new ApiTokenManagementServiceResult { TokenName = apiTokenModel.TokenName };

         try
         {
            // The 20-character limit matches the fixed width that BuildPlainTextApiToken pads the
            // name to with '#'.
            if (string.IsNullOrEmpty(apiTokenModel.TokenName) || apiTokenModel.TokenName.Length > 20)
            {
               Logger.Warn($"The name of the API token must contains between 1 and {20} characters");
               apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.TokenNameInvalidLength;
               return apiTokenManagementServiceResult;
            }

            // Rejects any listed character through a regex character class; '@' is among them,
            // which keeps a name from adding a separator to the '@'-split text that
            // DecryptApiToken reads by position.
            if (Regex.IsMatch(apiTokenModel.TokenName, "[" + Regex.Escape("$£€$/*+=@,?;.:!§<>|\"'") + "]"))
            {
               Logger.Warn($"The name of the API token contains invalid characters characters");
               apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.TokenNameInvalidChar;
               return apiTokenManagementServiceResult;
            }

            // Expired and revoked tokens are left out, so a name held only by such a token can be
            // used again.
            List<ApiToken> apiTokens = _apiTokenService.GetAllForUser(apiTokenModel.UserId, false, false, apiTokenModel.ExtensionUsage);

            // A user keeps at most one live extension token: all current ones are revoked before
            // the new one is issued, and a failed revocation stops generation and returns that
            // revocation's result.
            if (apiTokenModel.ExtensionUsage)
            {
               var tokenIdsToRevoke = apiTokens.Where(ut => ut.ExtensionUsage).Select(ut => (long)ut.Id).ToList();
               var result = RevokeApiTokenList(tokenIdsToRevoke);

               if (result.Result != ApiTokenManagementResultEnum.RevokeSuccess)
               {
                  Logger.Warn($"An error occurred on revoking all extension tokens for user");
                  return result;
               }
            }
            else
            {
               // Duplicate names are checked only among non-extension tokens; extension tokens
               // skip this check.
               if (apiTokens.Any(ut => ut.TokenName == apiTokenModel.TokenName && !ut.ExtensionUsage))
               {
                  Logger.Warn("A token already exist with the same name");
                  apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.AlreadyExists;
                  return apiTokenManagementServiceResult;
               }
            }

            // The text is encrypted before anything is saved, so a failure here, such as a missing
            // application id setting, leaves no row behind and ends as AddError.
            string tokenToProtect = BuildPlainTextApiToken(apiTokenModel);
            string protectedToken = _rsaCryptographyService.EncryptTextWithPrivate(tokenToProtect, ApiKeys.GetPrivateKey, true);

            // The row keeps name, user, type, dates and the extension flag, but not the encrypted
            // token.
            ApiToken apiToken = MapEncryptApiTokenToApiToken(apiTokenModel);

            _apiTokenService.Save(apiToken);

            // Id and CreationDate are read from the entity after Save has run.
            apiTokenManagementServiceResult.Id = apiToken.Id;
            apiTokenManagementServiceResult.Token = protectedToken;
            apiTokenManagementServiceResult.CreationDate = (DateTime)apiToken.CreationDate;
            apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.AddSuccess;
         }
         catch (Exception ex)
         {
            Logger.Warn(ex, $"An error occured during API token generation {apiTokenModel.TokenName} for user {apiTokenModel.UserId}");
            apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.AddError;
         }

         return apiTokenManagementServiceResult;
      }

      /// <summary>
      /// ExpirationDate comes from the model's computed property: two years after CreationDate, or
      /// DateTime.MaxValue for extension tokens.
      /// </summary>
      private ApiToken MapEncryptApiTokenToApiToken(EncryptApiTokenModel model)
      {
         return new ApiToken
         {
            TokenName = model.TokenName,
            UserId = model.UserId,
            Type = model.Type,
            CreationDate = model.CreationDate,
            ExpirationDate = model.ExpirationDate,
            ExtensionUsage = model.ExtensionUsage
         };
      }

      /// <summary>
      /// TokenId is copied from the stored row; ApplicationId is left unset, since it only exists
      /// in a decrypted token.
      /// </summary>
      private DecryptApiTokenModel MapApiTokenToDecryptApiToken(ApiToken model)
      {
         return new DecryptApiTokenModel
         {
            TokenId = model.Id,
            TokenName = model.TokenName,
            UserId = model.UserId,
            Type = model.Type,
            ExpirationDate = model.ExpirationDate,
            Revoked = model.Revoked,
            ExtensionUsage = model.ExtensionUsage
         };
      }

      /// <summary>
      /// Produces five '@'-separated fields in the fixed order DecryptApiToken reads by index:
      /// padded name, padded user id, application id setting, expiration day or extension key, and
      /// type hash. Throws ArgumentNullException when the application id setting is missing.
      /// </summary>
      private string BuildPlainTextApiToken(EncryptApiTokenModel apiTokenModel)
      {
         // The action is hashed by its enum name, not its numeric value, so UnhashApiTokenCode can
         // recover it by trying each name.
         var type = Enum.GetName(typeof(ApiAction), apiTokenModel.Type);
         var salt = ApiKeys.GetSalt + type;

         var toHashString = _crc32HashService.HashCrc32(salt);

         ApplicationSetting applicationSetting = _applicationSettingService.GetByKey("App_Security_Application_Id", false);

         if (applicationSetting is null)
         {
            throw new ArgumentNullException("applicationId");
         }

         // E.g. "Reports" (7 characters) becomes "Reports" followed by 13 '#', giving 20
         // characters.
         string tokenName = apiTokenModel.TokenName.PadRight(20, '#');
         // E.g. user 42 becomes "000042"; longer ids stay whole because PadLeft never truncates.
         string userId = apiTokenModel.UserId.ToString().PadLeft(6, '0');
         // Extension tokens carry the extension key instead of a date; the others carry only the
         // expiration day, dropping the time of day.
         var expirationDate = apiTokenModel.ExtensionUsage ? ApiKeys.GetExtensionTokenKey : apiTokenModel.ExpirationDate.Value.ToString("yyyyMMdd");
         string stringToCrypt = new StringBuilder($"{tokenName}@{userId}@{applicationSetting.GetStringValue()}@" +
                                                  $"{expirationDate}@{toHashString}").ToString();

         return stringToCrypt;
      }

      /// <summary>
      /// Reverses BuildPlainTextApiToken. Any failure, such as the wrong key, too few fields or an
      /// unparsable user id or date, is logged and turned into null, which IsValid reports as
      /// InvalidToken.
      /// </summary>
      private DecryptApiTokenModel DecryptApiToken(string cipherKey)
      {
         try
         {
            Logger.Info("Decrypting user API token");
            DecryptApiTokenModel apiTokenModel = new DecryptApiTokenModel();
            var tokenValue = _rsaCryptographyService.DecryptTextWithPublic(cipherKey, ApiKeys.GetPublicKey, true);

            string[] splittedLocatorValue = tokenValue.Split('@');

            // Removes the trailing '#' padding to get back the name.
            apiTokenModel.TokenName = splittedLocatorValue[0].TrimEnd('#');
            apiTokenModel.UserId = long.Parse(splittedLocatorValue[1]);
            apiTokenModel.ApplicationId = splittedLocatorValue[2];

            // The extension key in the date field marks an extension token, which gets
            // DateTime.MaxValue as its expiration.
            if (splittedLocatorValue[3] == ApiKeys.GetExtensionTokenKey)
            {
               apiTokenModel.ExtensionUsage = true;
               apiTokenModel.ExpirationDate = DateTime.MaxValue;
            }
            else
            {
               // The parsed date has no time part, which is why IsValid compares it with the Date
               // of the stored expiration.
               apiTokenModel.ExpirationDate = DateTime.ParseExact(splittedLocatorValue[3], "yyyyMMdd", CultureInfo.InvariantCulture);
            }

            // When no action name matches, an empty string is parsed, TryParse fails and type
            // keeps the default ApiAction value.
            Enum.TryParse(UnhashApiTokenCode(splittedLocatorValue[4]), false, out ApiAction type);

            apiTokenModel.Type = type;

            return apiTokenModel;
         }
         catch (Exception)
         {
            Logger.Error("Error on Decrypting API token");
            return null;
         }
      }

      /// <summary>
      /// Tries each name returned by Enum.GetNames, salted the same way as in
      /// BuildPlainTextApiToken, against the hash. Returns the first name that verifies, or an
      /// empty string when none does.
      /// </summary>
      private string UnhashApiTokenCode(string hashApiTokenCode)
      {
         Logger.Info("Unhash API token type");

         foreach (string enumType in Enum.GetNames(typeof(ApiAction)))
         {
            if (_crc32HashService.VerifyHash(ApiKeys.GetSalt + enumType, hashApiTokenCode))
            {
               return enumType;
            }
         }

         Logger.Info("Hashed API token doesn't match with any API token code");
         return string.Empty;
      }

      /// <summary>
      /// Marks one token revoked and saves it. A missing id or any exception gives RevokeError, and
      /// TokenName is filled only when the token was found.
      /// </summary>
      public ApiTokenManagementServiceResult RevokeApiToken(long apiTokenId)
      {
         ApiTokenManagementServiceResult apiTokenManagementServiceResult = new ApiTokenManagementServiceResult
         {
            Id = apiTokenId
         };

         try
         {
            ApiToken apiToken = _apiTokenService.GetById(apiTokenId, true);

            if (apiToken == null)
            {
               Logger.Error($"Impossible to retrieve the API token with ID {apiTokenId}");
               apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.RevokeError;
               return apiTokenManagementServiceResult;
            }

            apiTokenManagementServiceResult.TokenName = apiToken.TokenName;
            apiToken.Revoked = true;

            _apiTokenService.Save(apiToken);
            apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.RevokeSuccess;
         }
         catch (Exception ex)
         {
            Logger.Warn(ex, $"An error occurred on revoking API token {apiTokenId}");
            apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.RevokeError;
         }

         return apiTokenManagementServiceResult;
      }

      /// <summary>
      /// Revokes all given tokens with one SaveList call. If any id is not found, no token is
      /// changed and RevokeError is returned with the missing ids logged.
      /// </summary>
      public ApiTokenManagementServiceResult RevokeApiTokenList(List<long> apiTokenIds)
      {
         ApiTokenManagementServiceResult apiTokenManagementServiceResult = new ApiTokenManagementServiceResult();

         try
         {
            List<ApiToken> apiTokens = _apiTokenService.GetByIds(apiTokenIds);

            // Fewer rows than ids means at least one id was not found; e.g. ids 3, 5 and 9 with
            // only 3 and 9 returned logs 5.
            if (apiTokens.Count < apiTokenIds.Count)
            {
               var missingTokens = apiTokenIds.Where(ati => !apiTokens.Any(at => at.Id == ati));
               Logger.Error($"Impossible to retrieve the API token with IDs : " + string.Join(",", missingTokens));
               apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.RevokeError;
               return apiTokenManagementServiceResult;
            }

            foreach (var apiToken in apiTokens)
            {
               apiToken.Revoked = true;
            }

            _apiTokenService.SaveList(apiTokens);
            apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.RevokeSuccess;
         }
         catch (Exception ex)
         {
            Logger.Warn(ex, "An error occurred on revoking API token - Message : " + ex.Message);
            apiTokenManagementServiceResult.Result = ApiTokenManagementResultEnum.RevokeError;
         }

         return apiTokenManagementServiceResult;
      }

      /// <summary>
      /// InvalidToken is set only when decryption fails. Every other refusal returns Authorized
      /// false with InvalidToken false, so callers can tell an unreadable token from an
      /// unauthorized one. A missing application id setting throws instead. The scope check
      /// compares enum values, so an action passes when its value is no greater than the token's
      /// type.
      /// </summary>
      public TokenAccessResult IsValid(string tokenName, string token, ApiAction action, bool forExtension)
      {
         DecryptApiTokenModel decryptToken = DecryptApiToken(token);
         TokenAccessResult tokenAccessResult = new TokenAccessResult();

         if (decryptToken == null)
         {
            tokenAccessResult.InvalidToken = true;
            return tokenAccessResult;
         }

         ApplicationSetting applicationSetting = _applicationSettingService.GetByKey("App_Security_Application_Id", false);
         if (applicationSetting is null)
         {
            throw new ArgumentNullException("applicationId");
         }

         // The lookup excludes expired and revoked rows, so revocation takes effect here even
         // though the encrypted token itself never changes. The row must also match the token's
         // type and expiration day, so a token revoked and then issued again under the same name
         // on another day or with another type does not revive the revoked one.
         var tokenInDb = GetApiTokenForUser(decryptToken.UserId, false, false, forExtension)
                                                .FirstOrDefault(ut => ut.TokenName == decryptToken.TokenName
                                                                      && ut.ExtensionUsage == decryptToken.ExtensionUsage
                                                                      && ut.Type == decryptToken.Type
                                                                      && (ut.ExtensionUsage || ut.ExpirationDate?.Date == decryptToken.ExpirationDate));

         /*Verify if token exist into database*/
         if (tokenInDb is null)
            return tokenAccessResult;

         /*Verify ApplicationId*/
         if (applicationSetting.GetStringValue() != decryptToken.ApplicationId)
            return tokenAccessResult;

         // A token works only for its own kind of call: extension tokens are refused when
         // forExtension is false, and the reverse.
         if (forExtension != decryptToken.ExtensionUsage)
            return tokenAccessResult;

         // CreationDate is derived as two years before the decrypted expiration, so this refuses
         // tokens whose expiration lies more than two years ahead.
         if (!forExtension)
         {
            /*Verify If token creation date is not in the future*/
            if (decryptToken.CreationDate > DateTime.UtcNow)
               return tokenAccessResult;
         }

         /*Verify if method access is lower or equal to the token scope*/
         if (action > decryptToken.Type)
            return tokenAccessResult;

         /* Verify if the requested token name is the same as in the api key*/
         if (!forExtension && tokenName != decryptToken.TokenName)
            return tokenAccessResult;

         /*Verify if user exist and account is enabled*/
         User user = _userService.GetById(decryptToken.UserId, true);

         // A user who is deleted or disabled after issue makes all of their tokens fail here.
         if (user == null || !user.AccountEnabled)
            return tokenAccessResult;

         // UserId is set only on success.
         tokenAccessResult.UserId = decryptToken.UserId;
         tokenAccessResult.Authorized = true;
         return tokenAccessResult;
      }
   }
}
