/*
 * Serves the API token features of the user profile menu: a Kendo grid of the signed-in user's
 * tokens, creation of a named token of a chosen type, a type list for a combobox, a summary view
 * for a freshly created token, token revocation, and the store link and read token for the browser
 * extension. Both creation actions build an EncryptApiTokenModel, pass it to
 * ApiTokenManagementService.GenerateApiToken, map the returned result enum to a notification level
 * and a localized message through GetMessageForResult, and answer with JSON carrying the token
 * view model, the notifications and a success flag. The acting user is read from
 * NavigationContextManager.UserId on each request, and the static logger is the only state held by
 * the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.APITokens;
using CalreVik.Contracts.Constants.API;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu;
using CalreVik.Front.UI.Models.APITokens;
using CalreVik.Framework.Helpers;
using Kendo.Mvc.Extensions;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.Framework.Extensions;


namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Authentication is required for every action here; actions that also carry FeatureRequirement
    /// additionally need the API feature, while the others rely on this class-level check.
    /// </summary>
    [Area("Common")]
    [RequireAuthentication]
    public class UserApiTokenController : CalreVikControllerBase
    {
        #region fields
        /// <summary>
        /// Static, so one logger instance is shared by all controller instances and requests.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Generate Token methods


        [FeatureRequirement("FunctionalityAccess_Api")]
        public IActionResult GetUserApiTokens()
        {
            var viewModel = new UserApiTokenViewModel();
            viewModel.SwaggerUrl = $"{Request.Scheme}://{Request.Host}/api/doc/index.html";

            return PartialView("~/Areas/Common/Views/ProfileUserMenu/UserApiToken/_UserApiTokenView.cshtml", viewModel);
        }

        [FeatureRequirement("FunctionalityAccess_Api")]
        public IActionResult GetAllUserApiToken([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
        {
            try
            {
                // Get the UserId from the logged user
                var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                // RevokeToken calls this with the same three flags to decide which ids the user
                // owns, so changing them here without changing them there makes the grid and the
                // revoke filter disagree.
                var apiTokenList = ApiTokenManagementService.GetApiTokenForUser(userId, false, true, false);
                var apiTokenListViewModel = new List<UserApiTokenGridViewModel>();

                foreach (var token in apiTokenList)
                {
                    // Per-token try so a token that fails to load is logged and left out instead
                    // of failing the whole grid.
                    try
                    {
                        var viewModel = new UserApiTokenGridViewModel();
                        viewModel.Load(token, UITranslationProvider);
                        apiTokenListViewModel.Add(viewModel);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error occurred while loading the api token - Id : {token.TokenId} - Message : {ex.Message}");
                    }
                }

                // Paging, sorting and filtering from the Kendo request are applied in memory,
                // after every token has been turned into a view model.
                return Json(apiTokenListViewModel.ToDataSourceResult(request));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                // Any failure outside the per-token loop is only logged; no JSON grid data is
                // built for the client.
                return null;
            }
        }

        [FeatureRequirement("FunctionalityAccess_Api")]
        public IActionResult GenerateApiToken(string tokenName, int tokenType)
        {
            // Read before the try block, so a failure to resolve the user escapes this action
            // instead of becoming a notification.
            var userId = NavigationContextManager.UserId.Value;

            // Returned in every case; on failure it carries just the requested name, with no token
            // or creation date.
            var viewModel = new OneTimeOnlyAPiTokenViewModel()
            {
                TokenName = tokenName
            };

            var apiTokenListViewModel = new List<UserNotification>();

            bool success = true;

            try
            {
                UserNotification userNotification;
                string userMessage;
                string notificationLevel = "success";

                // The integer from the request is cast straight to ApiAction; GetApiTokenTypeList
                // hands these numeric values out as the combobox ids.
                EncryptApiTokenModel model = new EncryptApiTokenModel()
                {
                    TokenName = tokenName,
                    UserId = userId,
                    CreationDate = DateTime.UtcNow,
                    Type = (ApiAction)tokenType
                };

                ApiTokenManagementServiceResult apiTokenResult = ApiTokenManagementService.GenerateApiToken(model);

                // Validation and add failures become an error notification and AlreadyExists a
                // warning; any other result is treated as success and copies the token and its
                // creation date into the returned model.
                if (apiTokenResult.Result == ApiTokenManagementResultEnum.TokenNameInvalidChar ||
                    apiTokenResult.Result == ApiTokenManagementResultEnum.TokenNameInvalidLength ||
                    apiTokenResult.Result == ApiTokenManagementResultEnum.AddError)
                {
                    notificationLevel = "error";
                    success = false;
                }
                else if (apiTokenResult.Result == ApiTokenManagementResultEnum.AlreadyExists)
                {
                    notificationLevel = "warn";
                    success = false;
                }
                else
                {//success
                    viewModel.ApiToken = apiTokenResult.Token;
                    viewModel.CreationDate = apiTokenResult.CreationDate;
                }

                // A message is produced for every outcome, including success, so the client always
                // gets exactly one notification from this path.
                userMessage = GetMessageForResult(apiTokenResult, false);
                userNotification = new UserNotification(notificationLevel, userMessage, null);
                apiTokenListViewModel.Add(userNotification);
            }
            catch (Exception ex)
            {
                string userMessage = UITranslationProvider.GetLabel("Enum.ApiTokenManagementResult", "messageAddApiTokenError");
                // The label is used as a format string with the token name as {0}; a missing label
                // becomes an empty message rather than throwing.
                string msg = string.Format(userMessage ?? string.Empty, tokenName);
                UserNotification userNotification = new UserNotification("error", msg, null);
                apiTokenListViewModel.Add(userNotification);
                success = false;

                Logger.Error(ex, "An error occurred while generatin API token for user : " + userId);
            }

            return Json(new
            {
                EncryptApiTokenModel = viewModel,
                Notification = apiTokenListViewModel,
                Success = success
            });
        }

        /// <summary>
        /// With forBrowserExtension set, the answer is one of two generic labels and the success
        /// label is picked for AddSuccess alone. Otherwise the enum's description is used as a
        /// format string: length errors get {0}=1 and {1}=20, invalid characters get the
        /// forbidden-character list, and every other result gets the token name, e.g. AlreadyExists
        /// with name "ci" yields the description with "ci" filled in.
        /// </summary>
        private string GetMessageForResult(ApiTokenManagementServiceResult result, bool forBrowserExtension)
        {
            if (forBrowserExtension)
            {
                if (result.Result == ApiTokenManagementResultEnum.AddSuccess)
                {
                    return UITranslationProvider.GetLabel("Enum.ApiTokenManagementResult", "messageAddApiTokenSuccessGeneric");
                }
                
                return UITranslationProvider.GetLabel("Enum.ApiTokenManagementResult", "messageAddApiTokenErrorGeneric");
            }

            if (result.Result == ApiTokenManagementResultEnum.TokenNameInvalidLength)
            {
                // These bounds are only shown to the user; the 20 also matches the fixed length of
                // generated extension token names.
                return string.Format(EnumTools.GetDescription(result.Result), 1, 20);
            }

            if (result.Result == ApiTokenManagementResultEnum.TokenNameInvalidChar)
            {
                return string.Format(EnumTools.GetDescription(result.Result), "$£€$/*+=@,?;.:!§<>|\"'");
            }

            return string.Format(EnumTools.GetDescription(result.Result), result.TokenName);
        }

        #endregion

        [FeatureRequirement("FunctionalityAccess_Api")]
        public JsonResult GetApiTokenTypeList(string text)
        {
            // Get the enum values as an IEnumerable<ApiAction>
            IEnumerable<ApiAction> enumValues = Enum.GetValues(typeof(ApiAction)).Cast<ApiAction>();

            List<ComboboxSuggestionViewModel> data = new List<ComboboxSuggestionViewModel>();

            // Add each enum value to the ComboBox data source
            foreach (ApiAction apiTokenType in enumValues)
            {
                // The label key is the enum name in lower case, e.g. READ looks up "read" under
                // Enum.EnumApiTokenTypes.
                string label = UITranslationProvider.GetLabel("Enum.EnumApiTokenTypes", apiTokenType.ToString().ToLower());
                // The id is the enum's numeric value, which GenerateApiToken later casts back from
                // its tokenType argument.
                data.Add(new ComboboxSuggestionViewModel(label, (long)apiTokenType));
            }

            if (!string.IsNullOrEmpty(text))
            {
                // Case-insensitive substring match on the translated label; null or empty text
                // returns the full list.
                data = data.Where(d => d.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
            }

            return new JsonResult(data);
        }

        [HttpPost]
        public IActionResult DisplayApiToken(OneTimeOnlyAPiTokenViewModel apiTokenModel)
        {
            // Renders exactly the posted model, with no lookup or check against stored tokens.
            return PartialView("~/Areas/Common/Views/ProfileUserMenu/UserApiToken/_ApiTokenSummaryContent.cshtml", apiTokenModel);
        }
        [FeatureRequirement("FunctionalityAccess_Api")]
        public IActionResult RevokeToken(List<long> ids)
        {
            if (ids != null)
            {
                var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                var userTokens = ApiTokenManagementService.GetApiTokenForUser(userId, false, true, false);
                // Ids not found among the acting user's tokens are silently dropped; if none
                // remain, an empty list is passed on. A null list skips this filter and reaches
                // the service as null.
                ids = ids.Where(id => userTokens.Any(t => t.TokenId == id)).ToList();
            }

            var result = ApiTokenManagementService.RevokeApiTokenList(ids);

            // The result enum's name is used as the label key, and anything other than RevokeError
            // is reported as success.
            return new JsonResult(new
            {
                resultMessage = UITranslationProvider.GetLabel("UIUserContextualApiToken", result.Result.ToString(), null),
                type = result.Result != ApiTokenManagementResultEnum.RevokeError ? "success" : "error"
            });
        }

        public IActionResult GetExtensionUrlStore(string browser)
        {
            var newNotifications = new List<UserNotification>();
            bool success = true;
            string message = string.Empty;
            string urlStore = string.Empty;
            try
            {
                // Case-insensitive, so "chrome" and "CHROME" both parse; a parsed value other than
                // Edge or Chrome leaves the URL empty and falls into the empty-store message below
                // rather than the unsupported-browser one.
                if (Enum.TryParse(browser, true, out BrowserForExtensionEnum userBrowser))
                {
                    if (userBrowser == BrowserForExtensionEnum.Edge)
                    {
                        urlStore = ApplicationSettingService.GetSettingValue("App_BrowserExtension_EdgeStoreAccessUrl", true);
                    }
                    else if (userBrowser == BrowserForExtensionEnum.Chrome)
                    {
                        urlStore = ApplicationSettingService.GetSettingValue("App_BrowserExtension_GoogleStoreAccessUrl", true);
                    }

                    // A missing or blank store setting is reported as a failure even though the
                    // browser was recognized.
                    if (string.IsNullOrEmpty(urlStore))
                    {
                        success = false;
                        message = UITranslationProvider.GetLabel("UIUserContextualMenu", "emptyStoreUrlForExtensionNotificationMessage");
                    }
                }
                else
                {
                    success = false;
                    message = UITranslationProvider.GetLabel("UIUserContextualMenu", "notSupportedBrowserForExtensionNotificationMessage");
                }
            }
            catch (Exception ex)
            {
                message = UITranslationProvider.GetLabel("UIUserContextualMenu", "errorGetStoreUrlForExtensionNotificationMessage");
                success = false;

                Logger.Error(ex, $"An error occurred while getting the extension URL store for browser  {browser}");
            }

            // A notification is added on failure alone; a successful call returns an empty
            // notification list.
            if (!success)
            {
                var userNotification = new UserNotification("error", message, null);
                newNotifications.Add(userNotification);
            }

            return Json(new
            {
                Url = urlStore,
                notifications = newNotifications,
                success
            });
        }

        /// <summary>
        /// Same flow as GenerateApiToken, but with a generated name, the READ type fixed and
        /// ExtensionUsage set on both the request and the returned model.
        /// </summary>
        public IActionResult GenerateApiTokenForExtension()
        {
            var userId = NavigationContextManager.UserId.Value;

            string apiTokenNameForExtension = GenerationRandomTokenNameForExtension();
            var viewModel = new OneTimeOnlyAPiTokenViewModel()
            {
                TokenName = apiTokenNameForExtension
            };
            var apiTokenListViewModel = new List<UserNotification>();
            bool success = true;

            try
            {                
                UserNotification userNotification;
                string notificationLevel = "success";

                EncryptApiTokenModel model = new EncryptApiTokenModel()
                {
                    TokenName = apiTokenNameForExtension,
                    UserId = userId,
                    CreationDate = DateTime.UtcNow,
                    Type = ApiAction.READ,
                    ExtensionUsage = true
                };

                ApiTokenManagementServiceResult apiTokenResult = ApiTokenManagementService.GenerateApiToken(model);

                if (apiTokenResult.Result == ApiTokenManagementResultEnum.TokenNameInvalidChar ||
                    apiTokenResult.Result == ApiTokenManagementResultEnum.TokenNameInvalidLength ||
                    apiTokenResult.Result == ApiTokenManagementResultEnum.AddError)
                {
                    notificationLevel = "error";
                    success = false;
                }
                else if (apiTokenResult.Result == ApiTokenManagementResultEnum.AlreadyExists)
                {
                    notificationLevel = "warn";
                    success = false;
                }
                else
                {//success
                    viewModel.ApiToken = apiTokenResult.Token;
                    viewModel.CreationDate = apiTokenResult.CreationDate;
                    viewModel.ExtensionUsage = true;
                }

                // The generic extension messages are used here, so the detailed name errors of
                // GetMessageForResult never reach the extension user.
                string userMessage = GetMessageForResult(apiTokenResult, true);
                userNotification = new UserNotification(notificationLevel, userMessage, null);
                apiTokenListViewModel.Add(userNotification);
            }
            catch (Exception ex)
            {
                string msg = UITranslationProvider.GetLabel("Enum.ApiTokenManagementResult", "messageAddApiTokenExtensionError");
                UserNotification userNotification = new UserNotification("error", msg, null);
                apiTokenListViewModel.Add(userNotification);
                success = false;

                Logger.Error(ex, "An error occurred while generating extension token for user : " + userId);
            }

            return Json(new
            {
                model = viewModel,
                notifications = apiTokenListViewModel,
                success
            });
        }

        /// <summary>
        /// "Extension" takes 9 of the 20 characters, so 11 random characters are requested, giving
        /// a name at the top of the 1–20 range reported for length errors.
        /// </summary>
        private string GenerationRandomTokenNameForExtension()
        {
            string tokenName = "Extension";
            int remainingChar = 20 - tokenName.Length;
            string randomString = StringGenerationTools.GenerateRandomString(remainingChar);

            return tokenName + randomString;
        }
    }
}
