/*
 * Backs the personal-space page where the signed-in user manages their own API tokens. Each action
 * resolves the user from NavigationContextManager and hands off to the token management service.
 * The grid action maps the user's tokens into UserApiTokenGridViewModel rows for a Kendo grid.
 * Generation wraps the service outcome in a typed notification, and revocation forwards only
 * identifiers the user owns. Token types for the combobox come straight from the ApiAction enum,
 * labelled through the translation provider.
 */
using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserApiToken;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Controllers
{
    using System.Linq;
    using System;
    using Microsoft.AspNetCore.Mvc;
    using CalreVik.BLL.Services.APITokens;
    using CalreVik.Front.BLL.MVC.Controllers;
    using CalreVik.Framework.Extensions;
    using CalreVik.Framework.Helpers;
    using NLog;
    using CalreVik.Front.BLL.MVC.RightManagement;
    using CalreVik.BLL.Core.Services.Abstractions.Users;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using System.Collections.Generic;
    using CalreVik.Contracts.Constants.API;
    using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
    using CalreVik.Front.UI.Models.APITokens;

    /// <summary>
    /// Controller responsible for managing user API tokens.
    /// </summary>
    [Area("PersonalSpace")]
    [RequireAuthentication]
    [FeatureRequirement("FunctionalityAccess_Api")]
    public class UserApiTokenController : CalreVikControllerBase
    {
        /// <summary>
        /// The logger for this class.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Service for managing API tokens.
        /// </summary>
        private readonly IApiTokenManagementService _apiTokenManagementService;

        /// <summary>
        /// Service for managing API token.
        /// </summary>
        private readonly IApiTokenService _apiTokenService;

        /// <summary>
        /// The UI translation provider.
        /// </summary>
        private readonly IUITranslationProvider _uiTranslationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserApiTokenController"/> class.
        /// </summary>
        /// <param name="apiTokenManagementService">Service for managing API tokens.</param>
        public UserApiTokenController(IApiTokenManagementService apiTokenManagementService, IUITranslationProvider uITranslationProvider)
        {
            _apiTokenManagementService = apiTokenManagementService;
            _uiTranslationProvider = uITranslationProvider;
        }

        /// <summary>
        /// View for user API tokens.
        /// </summary>
        public IActionResult Index()
        {
            var vm = new UserApiTokenViewModel();
            vm.MenuKey = "PersonalSpace_ApiToken";
            // The documentation link is built from the current request's scheme and host plus a
            // fixed path, so it points at whichever host served this page.
            vm.SwaggerUrl = $"{Request.Scheme}://{Request.Host}/api/doc/index.html";
            return View(vm);
        }

        /// <summary>
        /// Retrieves all API tokens for the current user.
        /// </summary>
        /// <param name="request">The data source request.</param>
        /// <returns>A JSON result containing the grid of API tokens.</returns>
        public IActionResult GetAllUserApiToken([DataSourceRequest] DataSourceRequest request)
        {
            // If the user id can't be resolved or the service fails, the error is logged and the
            // action returns null instead of a grid payload.
            try
            {
                var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
                var tokens = _apiTokenManagementService.GetApiTokenForUser(userId, false);

                var userApiTokenGridViewModels = new List<UserApiTokenGridViewModel>();

                foreach (var token in tokens)
                {
                    // Each token is mapped on its own: a token whose Load throws, such as one with
                    // a missing id or date, is logged by id and left out while the rest of the
                    // grid still loads.
                    try
                    {
                        var userApiTokenGridViewModel = new UserApiTokenGridViewModel();
                        userApiTokenGridViewModel.Load(token, _uiTranslationProvider);
                        userApiTokenGridViewModels.Add(userApiTokenGridViewModel);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error occurred while loading the api token - Id : {token.TokenId} - Message : {ex.Message}");
                    }
                }

                // Paging, sorting and filtering from the Kendo request are applied in memory to
                // the fully mapped list.
                return Json(userApiTokenGridViewModels.ToDataSourceResult(request));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Generates a new API token for the current user and returns a JSON response containing the API token and any notifications.
        /// </summary>
        /// <param name="tokenName">The name for the API token to generate.</param>
        /// <param name="tokenType">The type of the API token to generate.</param>
        /// <returns>A JSON object containing the API token and any notifications.</returns>
        public IActionResult GenerateApiToken(String tokenName, int tokenType)
        {
            var userId = NavigationContextManager.UserId.Value; //userid

            // TokenName is always echoed back, while ApiToken and CreationDate are set only in the
            // default branch of the switch below, so failed calls return them unset.
            var result = new OneTimeOnlyAPiTokenViewModel
            {
                TokenName = tokenName
            };

            var userNotifications = new List<BLL.Notification.UserNotification>();

            // Starts true and is cleared by every failure branch, including the catch.
            var succes = true;

            BLL.Notification.UserNotification notification;

            try
            {
                var resultType = "success";

                var encryptApiTokenModel = new EncryptApiTokenModel
                {
                    TokenName = tokenName,
                    UserId = userId,
                    CreationDate = DateTime.UtcNow,
                    Type = (ApiAction)tokenType
                };

                var apiTokenResult = _apiTokenManagementService.GenerateApiToken(encryptApiTokenModel);


                // Invalid-name and duplicate results map to "error" and AddError maps to "warn";
                // any other result counts as success and copies the generated token. For example,
                // AlreadyExists yields Success false, an "error" notification and no token.
                switch (apiTokenResult.Result)
                {

                    case ApiTokenManagementResultEnum.TokenNameInvalidChar:
                    case ApiTokenManagementResultEnum.AlreadyExists:
                    case ApiTokenManagementResultEnum.TokenNameInvalidLength:
                        resultType = "error";
                        succes = false;
                        break;
                    case ApiTokenManagementResultEnum.AddError:
                        resultType = "warn";
                        succes = false;
                        break;
                    default:
                        result.ApiToken = apiTokenResult.Token;
                        result.CreationDate = apiTokenResult.CreationDate;
                        break;
                }
                // The message is built for every outcome, success included, from the result's enum
                // description.
                var message = GetMessageForResult(apiTokenResult);
                notification = new BLL.Notification.UserNotification(resultType, message);
                userNotifications.Add(notification);
            }
            catch (Exception ex)
            {
                // Unexpected failures use a translated label formatted with the token name; a
                // missing label becomes an empty format string, so the message comes out empty
                // rather than throwing.
                var messageTranslate = base.UITranslationProvider.GetLabel("Enum.ApiTokenManagementResult", "messageAddApiTokenError");
                string message = String.Format(messageTranslate ?? string.Empty, tokenName);
                notification = new BLL.Notification.UserNotification("error", message);
                userNotifications.Add(notification);
                succes = false;
                Logger.Error(ex, "An error occurred while generatin API token for user : " + userId);
            }

            // The client receives the token model, the notification list and the success flag
            // together in this anonymous object.
            return Json(new { EncryptApiTokenModel = result, Notification = userNotifications, Success = succes});
        }

        /// <summary>
        /// Turns the result's enum description into a message by filling its format placeholders;
        /// which arguments are supplied depends on the result.
        /// </summary>
        private string GetMessageForResult(ApiTokenManagementServiceResult result)
        {
            if (result.Result == ApiTokenManagementResultEnum.TokenNameInvalidLength)
            {
                // Length errors get the fixed values 1 and 20 as format arguments.
                return String.Format(result.Result.GetDescription(), 1, 20);
            }
            else if (result.Result == ApiTokenManagementResultEnum.TokenNameInvalidChar)
            {
                // Character errors get one fixed character list as their only format argument.
                return String.Format(result.Result.GetDescription(), "$£€$/*+=@,?;.:!§<>|\"'");
            }
            else
            {
                // Every other result, success included, gets the token name: AlreadyExists for the
                // name "ci" formats its description with "ci".
                return String.Format(result.Result.GetDescription(), result.TokenName);
            }
        }

        /// <summary>
        /// Builds one suggestion per ApiAction value, labelled by the lower-cased enum name and
        /// carrying the enum's int value, which GenerateApiToken casts back from tokenType.
        /// </summary>
        public JsonResult GetApiTokenTypeList(string text)
        {
            IEnumerable<ApiAction> apiActions = (ApiAction[])Enum.GetValues(typeof(ApiAction));
            var listResult = new List<ComboboxSuggestionViewModel>();
            foreach (var apiAction in apiActions)
            {
                listResult.Add(new ComboboxSuggestionViewModel(UITranslationProvider.GetLabel("Enum.EnumApiTokenTypes", apiAction.ToString().ToLower()), (int)apiAction));
            }

            // A null or empty text returns the full list; otherwise a label is kept when it
            // contains the text ignoring case, so "AB" keeps any label containing "ab".
            if (!string.IsNullOrEmpty(text))
                listResult = listResult.Where((ComboboxSuggestionViewModel d) => d.Text.ToLower().IndexOf(text.ToLower()) >= 0).ToList();
            
            return new JsonResult(listResult);
        }

        /// <summary>
        /// Displays the API token summary.
        /// </summary>
        [HttpPost]
        public IActionResult DisplayApiToken(OneTimeOnlyAPiTokenViewModel apiTokenModel)
        {
            // Renders the summary partial from the posted model alone; nothing is looked up or
            // checked here.
            return PartialView("~/Areas/PersonalSpace/Views/UserApiToken/_ApiTokenSummaryContent.cshtml", apiTokenModel);
        }

        /// <summary>
        /// Revokes the given API tokens and returns the translated result with its state.
        /// </summary>
        /// <param name="ids">The identifiers of the API tokens to revoke.</param>
        /// <returns>A JSON object containing the translated result and its state.</returns>
        public IActionResult RevokeToken(List<long> ids)
        {
            // Requested ids are intersected with the user's own token ids, so this action can't
            // revoke another user's tokens: ids [5, 9] with owned tokens {5, 7} become [5].
            var userId = NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user");
            var userTokenIds = _apiTokenManagementService.GetApiTokenForUser(userId, false)
                .Where(t => t.TokenId.HasValue)
                .Select(t => t.TokenId.Value)
                .ToHashSet();
            // Duplicates in the request survive the filter, and a null list stays null and is
            // passed on unchanged.
            ids = ids?.Where(id => userTokenIds.Contains(id)).ToList();

            var result = _apiTokenManagementService.RevokeApiTokenList(ids);
                    
            // Only RevokeError is reported as an error; any other result is typed "success", and
            // its enum name is the translation key for the message.
            return new JsonResult(new {
                resultMessage = base.UITranslationProvider.GetLabel("UIPersonalSpaceUserApiToken", result.Result.ToString()),
                type = result.Result == ApiTokenManagementResultEnum.RevokeError ? "error" : "success" 
            });
        }
    }
}
