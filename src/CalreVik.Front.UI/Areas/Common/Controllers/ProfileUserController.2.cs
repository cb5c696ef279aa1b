/*
 * Serves the signed-in user's profile panel as partial views and JSON endpoints. Reads cover
 * profile data, time zone, start pages, default roles and metadata types, and writes cover
 * picture, password, time zone, language, default roles and domains, start page, grid layouts and
 * subscriptions. Most actions read the current user from NavigationContextManager and save
 * per-user values as user settings. Those settings come from definitions looked up by key under
 * the "UserSettings" usage. After a successful time zone or start page save, the matching context
 * value is updated too, so the live context agrees with what is stored. Outcomes reach the client
 * as UserNotification objects, returned as JSON or, for the time zone, registered with the
 * notification manager before a redirect.
 */
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.StartPages;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.UserSettings;
using CalreVik.Contracts.Constants.Ajax;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.UIComponentModel;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Password;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.UI.Areas.Common.Models.ProfileUser;
using CalreVik.Front.UI.Areas.Common.Models.StartPages;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NLog;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Routed under the "Common" area, so its URLs and view lookups resolve inside that area.
    /// Picture saving and user management come from the UserPictureController base class.
    /// </summary>
    [Area("Common")]
    public class ProfileUserController : UserPictureController
    {
        /// <summary>
        /// One static logger shared by all requests. It records the exceptions that the actions
        /// catch and turn into notifications, plain text or status codes instead of letting them
        /// propagate.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserPictureService _userPictureService;

        private readonly IRoleService _roleService;

        private readonly ISettingUsageService _settingUsageService;

        private readonly ISettingDefinitionService _settingDefinitionService;

        private readonly ISubscriptionManager _subscriptionManager;

        private readonly IUserSecurityService _securityService;

        private readonly IDomainService _domainService;

        private readonly IMetadataTypeService _metadataTypeService;

        private readonly IUserSettingsServiceManagement _userSettingsServiceManagement;

        private readonly IUserGridOptionManagementService _userGridOptionManagementService;

        private readonly IUserGridOptionService _userGridOptionService;

        public readonly IUserSettingService _userSettingService;

        private readonly ILanguageService _languageService;

        private readonly IUserService _userService;

        private readonly IUserPasswordResetService _userPasswordResetService;

        private readonly IStartPageService _startPageService;

        private readonly IApplicationFeatureService _applicationFeatureService;

        private readonly IRoleRightFeatureService _roleRightFeatureService;

        private readonly IMetadataCategoryManagementService _metadataCategoryManagementService;

        /// <summary>
        /// Every dependency arrives through the constructor. Only userManagementService goes to the
        /// base class, and actions reach it later through UserManagementService.
        /// </summary>
        public ProfileUserController(IUserPictureService userPictureService, IRoleService roleService, ISettingUsageService settingUsageService, ISettingDefinitionService settingDefinitionService, ISubscriptionManager subscriptionManager, IUserSecurityService securityService, IDomainService domainService, IMetadataTypeService metadataTypeService, IUserSettingsServiceManagement userSettingsServiceManagement, IUserGridOptionManagementService userGridOptionManagementService, IUserGridOptionService userGridOptionService,
            IUserSettingService userSettingService, ILanguageService languageService, IUserManagementService userManagementService, IUserService userService, IUserPasswordResetService userPasswordResetService, IStartPageService startPageService, IApplicationFeatureService applicationFeatureService, IRoleRightFeatureService roleRightFeatureService, IMetadataCategoryManagementService metadataCategoryManagementService) : base(userManagementService)
        {
            _userPictureService = userPictureService;
            _roleService = roleService;
            _settingUsageService = settingUsageService;
            _settingDefinitionService = settingDefinitionService;
            _subscriptionManager = subscriptionManager;
            _securityService = securityService;
            _domainService = domainService;
            _metadataTypeService = metadataTypeService;
            _userSettingsServiceManagement = userSettingsServiceManagement;
            _userGridOptionManagementService = userGridOptionManagementService;
            _userGridOptionService = userGridOptionService;
            _userSettingService = userSettingService;
            _languageService = languageService;
            _userService = userService;
            _userPasswordResetService = userPasswordResetService;
            _startPageService = startPageService;
            _applicationFeatureService = applicationFeatureService;
            _roleRightFeatureService = roleRightFeatureService;
            _metadataCategoryManagementService = metadataCategoryManagementService;
        }

        /// <summary>
        /// Builds the profile panel model in several steps: labels of the active roles in the
        /// current domain, the domains reachable through the selected roles, the current start page
        /// and language choices, and the saved default roles and domains with a portal-access flag
        /// per domain.
        /// </summary>
        public IActionResult GetProfile()
        {
            var model = new ProfileUserModel();
            var user = this.NavigationContextManager.User;
            // The "UserSettings" usage scopes each setting definition lookup by key. DefaultRight
            // and DeleteDefaultRight look up the same three keys, so renaming one key means
            // changing it in all three places.
            var settingUsageForUserSetting = _settingUsageService.GetByName("UserSettings");

            // All of the user's saved settings are loaded once here, then matched in memory
            // against each definition id below instead of queried one by one.
            var allUsersSettings = _userSettingService.GetForUser(this.NavigationContextManager.UserId);

            var userRoleLabels = new List<string>();
            foreach (var roleId in this.NavigationContextManager.ActiveRoleIdsForCurrentDomain)
            {
                // A role id that no longer resolves returns null and is skipped, so a stale role
                // in the context drops out of the label list instead of breaking the view.
                var role = _roleService.GetById(roleId);
                if (role != null)
                {
                    userRoleLabels.Add(role.GetLabel());
                }
            }


            // Only the domain ids are kept from the security service result, and each domain is
            // then re-fetched by id to build its label item.
            var domainsIds = _securityService.GetAllDomainsAcrossRoles(user, this.NavigationContextManager.SelectedRoleIds).Select(d => d.Id.Value);
            // This projection is deferred. The domain service calls run only when the sequence is
            // enumerated, which happens after the action returns, when the view reads
            // DomainsForUser.
            var domains = domainsIds.Select(l =>
            {
                var dom = _domainService.GetById(l);
                return new DomainSelectListItem()
                {
                    DomainLabel = dom.GetLabel(),
                    DomainId = dom.Id.GetValueOrThrow()
                };

            }).OrderBy((d) => d.DomainLabel);



            model.LoggedUserActions.DomainsForUser = domains;
            // When no domain is active, the null-conditional leaves SelectedDomainId null instead
            // of throwing.
            model.LoggedUserActions.SelectedDomainId = this.NavigationContextManager.ActiveDomain?.Id;
            model.LoggedUserActions.SelectedRoles = this.NavigationContextManager.SelectedRoleIds;
            model.LoggedUserActions.DefaultStartPageId = this.NavigationContextManager.StartPageId;
            // The start page parameter is kept in the context as a string. It is parsed only when
            // non-empty, and a non-numeric value makes long.Parse throw FormatException.
            if (this.NavigationContextManager.StartPageParameter != null && !string.IsNullOrEmpty(this.NavigationContextManager.StartPageParameter))
            {
                model.LoggedUserActions.DefaultStartPageParameter = long.Parse(this.NavigationContextManager.StartPageParameter);
            }
            // Each visible language becomes a select item with the label as text and the id as its
            // string value, sorted alphabetically by label.
            model.LoggedUserActions.Languages = _languageService.GetAllVisible().Select(l => new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString())).OrderBy(l => l.Text);

            //recuper le UserSetting default user roles
            var settingDefinitionDefaultRightUserRoles = _settingDefinitionService.GetByKey("Usr_SelectedStartupRoles", settingUsageForUserSetting);

            //recuper le UserSetting default user domain
            var settingDefinitionDefaultRightUserDomain = _settingDefinitionService.GetByKey("Usr_SelectedStartupDomain", settingUsageForUserSetting);
            //recuper le UserSetting default user for _portal
            var settingDefinitionDefaultUserPortalDomains = _settingDefinitionService.GetByKey("Usr_SelectedPortalStartupDomains", settingUsageForUserSetting);

            // Each FirstOrDefault yields null when the user never saved that setting, and those
            // nulls go to LoadUser unchanged.
            var userSettingDefaultDomain = allUsersSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDefaultRightUserDomain.Id);
            var userSettingDefaultRoles = allUsersSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDefaultRightUserRoles.Id);
            var userSettingDefaultPortalDomain = allUsersSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDefaultUserPortalDomains.Id);

            var userDefaultRolesIds = new List<long>();

            // Default roles are stored as one comma-joined string of ids, the same form
            // DefaultRight writes with string.Join.
            if (userSettingDefaultRoles != null)
            {
                var valueString = userSettingDefaultRoles.GetStringValue();
                if (!string.IsNullOrEmpty(valueString))
                {
                    // A list with commas is split, and a single id is converted directly. For
                    // example, "3,7" gives [3, 7] and "5" gives [5]. Any piece that is not a
                    // number, including an empty piece from "3,", makes Convert.ToInt64 throw
                    // FormatException.
                    if (valueString.Contains(","))
                    {
                        foreach (var id in valueString.Split(','))
                        {
                            userDefaultRolesIds.Add(Convert.ToInt64(id));
                        }
                    }
                    else
                    {
                        userDefaultRolesIds.Add(Convert.ToInt64(valueString));
                    }
                }
            }

            // The portal-access feature is found by internal name. Its role-right-feature links
            // then give the set of roles that carry portal access.
            var featureAccessPortal = _applicationFeatureService.GetByInternalName("FunctionalityAccess_Portal");


            // Distinct collapses a role that links to the feature more than once into a single id.
            var rightsListWithPortalAccess = _roleRightFeatureService.GetForApplicationFeatureId(featureAccessPortal.Id.Value).Select(rrf => rrf.RoleId).Distinct().ToList();

            // Keeps the default roles that also grant portal access. For example, portal roles {2,
            // 4} and default roles {4, 9} give {4}.
            var defaultsRoleIdWithPortalRight = rightsListWithPortalAccess.Intersect(userDefaultRolesIds);

            // Role-domain pairs are resolved only for the saved default roles, so the domain list
            // below reflects the stored defaults rather than the roles currently selected.
            var roleAndDomains = _securityService.GetAllRoleDomainsForRoles(user, userDefaultRolesIds);


            // Grouping by domain turns each domain into one list item that collects every default
            // role paired with it.
            var domainsIdsForDefaultRoles = roleAndDomains.GroupBy(rd => rd.Domain);
            foreach (var domainAssociationRoleId in domainsIdsForDefaultRoles)
            {
                var domainGroupByRoles = new DomainSelectListItem();
                domainGroupByRoles.DomainId = domainAssociationRoleId.Key.Id.Value;
                domainGroupByRoles.DomainLabel = domainAssociationRoleId.Key.GetLabel();
                // A domain gets portal access when any of its grouped roles is a portal-capable
                // default. For example, domain A with roles 4 and 9 and the portal set {4} is
                // flagged true.
                domainGroupByRoles.HasPortalAccess = domainAssociationRoleId.Select(rd => rd.RoleId.Value).Intersect(defaultsRoleIdWithPortalRight).Any();
                model.LoggedUserActions.DomainsDefaultByRolesDefault.Add(domainGroupByRoles);
            }
            model.LoggedUserActions.DomainsDefaultByRolesDefault.OrderBy(d => d.DomainLabel);


            // The medium-format picture path and the raw setting entries, possibly null, are
            // handed to the model, which fills the rest of the profile fields.
            model.LoadUser(user, userRoleLabels, userSettingDefaultDomain, userSettingDefaultRoles, userSettingDefaultPortalDomain, _userPictureService.GetForUser(user, UserPicturePredefinedFormats.Medium));
            // A partial view is returned, so the caller inserts the markup into an existing page.
            return PartialView("~/Areas/Common/Views/ProfileUser/_ProfileUser.cshtml", model);
        }

        /// <summary>
        /// Shows the picture upload form with the current medium-size picture.
        /// </summary>
        [HttpGet]
        public IActionResult UpdateUserPicture()
        {
            var model = new ProfileUserModel();
            // The user is re-fetched by id rather than taken from the context. UserId.Value throws
            // InvalidOperationException when the context holds no user id.
            var user = _userService.GetById(this.NavigationContextManager.UserId.Value);
            model.ImagePath = _userPictureService.GetForUser(user, UserPicturePredefinedFormats.Medium);
            return PartialView("~/Areas/Common/Views/ProfileUser/_UpdateUserPicture.cshtml", model);
        }

        [HttpGet]
        public IActionResult ResetPassword()
        {
            // AlreadyExistingPassword is true only when the account has a stored hash. The form
            // uses it to ask for the old password, and the POST action checks it again.
            var user = _userService.GetById(this.NavigationContextManager.UserId.Value);
            var model = new ResetPasswordViewModel()
            {
                AlreadyExistingPassword = !string.IsNullOrEmpty(user.PasswordHash)
            };

            return PartialView("~/Areas/Common/Views/ProfileUser/_ResetPassword.cshtml", model);
        }

        /// <summary>
        /// Handles the posted password form. Field errors come back as a lowercase "status" string
        /// plus ModelState, while final outcomes come back as a "Status" enum plus a Notification,
        /// so the client has to read both shapes.
        /// </summary>
        public IActionResult ResetPassword(ResetPasswordViewModel model)
        {
            if (ModelState.IsValid)
            {
                UserNotification userNotification = null;
                var user = _userService.GetById(this.NavigationContextManager.UserId.Value);

                // The flag comes back from the client. The old password is required only when an
                // existing password was reported.
                if (model.AlreadyExistingPassword && string.IsNullOrEmpty(model.OldPassword))
                {
                    ModelState.AddModelError("OldPassword", this.UITranslationProvider.GetLabel("UI.LoginPage", "ErrorPasswordMandatory"));
                    return Json(new
                    {
                        status = RequestStatusEnum.Error.ToString(),
                        ModelState = this.ModelState
                    });
                }

                // The current user is both the target and the acting user id here, so users can
                // change only their own password through this action.
                var result = _userPasswordResetService.ResetPassword(model, user, this.NavigationContextManager.UserId.Value);

                // A wrong old password is attached to the OldPassword field so the form can show
                // it inline.
                if (result.Result == PasswordResetResultEnum.WrongPassword)
                {
                    this.ModelState.AddModelError("OldPassword", result.Result.GetDescription());
                    return Json(new
                    {
                        status = RequestStatusEnum.Error.ToString(),
                        ModelState = this.ModelState
                    });
                }
                else if (result.Result == PasswordResetResultEnum.InvalidConfirmation)
                {
                    // A failed confirmation is attached to ConfirmPassword rather than to the new
                    // password field.
                    ModelState.AddModelError("ConfirmPassword", result.Result.GetDescription());
                    return Json(new
                    {
                        status = RequestStatusEnum.Error.ToString(),
                        ModelState = this.ModelState
                    });
                }
                else if (result.Result == PasswordResetResultEnum.PasswordUpdateError)
                {
                    // A failed update is not tied to any field, so it is returned as an error
                    // notification instead of a ModelState entry.
                    userNotification = new UserNotification
                    {
                        Type = "error",
                        Message = result.Result.GetDescription()
                    };

                    return new JsonResult(new
                    {
                        Status = RequestStatusEnum.Error,
                        Notification = userNotification
                    });
                }
                else
                {
                    // Any result not matched above is reported as a success notification with that
                    // result's description.
                    userNotification = new UserNotification
                    {
                        Type = "success",
                        Message = result.Result.GetDescription()
                    };

                    return new JsonResult(new
                    {
                        Status = RequestStatusEnum.Success,
                        Notification = userNotification
                    });
                }
            }
            else
            {
                // With an invalid model, the missing old password error is added to the other
                // validation errors, and every invalid path ends in the same ModelState response
                // below.
                if (model.AlreadyExistingPassword && string.IsNullOrEmpty(model.OldPassword))
                {
                    ModelState.AddModelError("OldPassword", this.UITranslationProvider.GetLabel("UI.LoginPage", "ErrorPasswordMandatory"));
                    return Json(new
                    {
                        status = RequestStatusEnum.Error.ToString(),
                        ModelState = this.ModelState
                    });
                }
            }

            // Reached when the model is invalid and the old-password check did not already return.
            return Json(new
            {
                status = RequestStatusEnum.Error.ToString(),
                ModelState = this.ModelState
            });
        }

        /// <summary>
        /// Saves uploaded picture files for the current user. Success returns an empty JSON object,
        /// and any failure returns the exception message as plain text, which is how the client
        /// tells the two apart.
        /// </summary>
        [HttpPost]
        public IActionResult PostPicture(ProfileUserModel model)
        {
            try
            {
                // A null UserPicture collection throws here, and the catch block turns that into
                // the text response.
                Logger.Info("New users pictures uploaded : " + model.UserPicture.Count().ToString() + " files");
                var result = SavePicture(this.NavigationContextManager.User, model.UserPicture.ToList(), this.NavigationContextManager.UserId.Value);
                if (result == PictureUpdateResult.Success)
                {
                    return new JsonResult(new { });
                }
                else
                {
                    // A non-success result is thrown on purpose so that it shares the logging and
                    // text reply of the catch block, with the result description as the message.
                    throw new Exception(result.GetDescription());
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error while updating user picture");
                return Content(e.Message);
            }
        }

        /// <summary>
        /// Validates and saves a time zone id as a user setting, updates the context on success,
        /// registers the notification, and then always redirects to the dashboard.
        /// </summary>
        public IActionResult ChangeTimeZone(string TimeZoneUser)
        {
            var userNotifications = new List<UserNotification>();
            // The notification manager carries the outcome across the redirect, because this
            // action does not return JSON.
            var usernotificationManager = GetService<IUserNotificationManager>();
            UserNotification userNotification = null;
            try
            {
                // An unknown id throws TimeZoneNotFoundException and a null id throws
                // ArgumentNullException. Both are caught below, so nothing is saved and no
                // notification is built.
                TimeZoneInfo timezoneUserInfo = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneUser);
                var settingUsageForUserSetting = _settingUsageService.GetByName("UserSettings");
                var settingDefinitionDefaultUserTimeZone = _settingDefinitionService.GetByKey("Usr_SelectedTimeZone", settingUsageForUserSetting);
                // The system's own Id of the time zone is stored, not the raw request string.
                var result = _userSettingsServiceManagement.Save(timezoneUserInfo.Id, settingDefinitionDefaultUserTimeZone.Id.Value, this.NavigationContextManager.UserId.Value);

                string resultLabel = result.ResultEnum.GetDescription();

                // The context time zone changes only on create or update success, so the session
                // never shows a zone that failed to save.
                if (result.ResultEnum == UserSettingServiceManagementResultEnum.CreateSuccess || result.ResultEnum == UserSettingServiceManagementResultEnum.UpdateSuccess)
                {
                    userNotification = new UserNotification("success",
                            resultLabel,
                        settingDefinitionDefaultUserTimeZone.GetLabel());
                    //mise a jour du user context 
                    this.NavigationContextManager.UserTimeZone = timezoneUserInfo.Id;
                }
                else
                {
                    userNotification = new UserNotification("error",
                            resultLabel,
                            settingDefinitionDefaultUserTimeZone.GetLabel());
                }
                userNotifications.Add(userNotification);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible change timezone for user ");
            }
            usernotificationManager.RegisterNotification(userNotification);
            return RedirectToAction("Index", "Dashboard", new { area = "Dashboard" });
        }

        /// <summary>
        /// Returns the time zone partial for the current user, using UTC when the context holds no
        /// zone. A stored id that the host does not know throws from FindSystemTimeZoneById.
        /// </summary>
        public IActionResult GetTimeZoneUser()
        {
            TimeZoneInfo timezone;
            if (!string.IsNullOrEmpty(this.NavigationContextManager.UserTimeZone))
            {
                timezone = TimeZoneInfo.FindSystemTimeZoneById(this.NavigationContextManager.UserTimeZone);
            }
            else
            {
                timezone = TimeZoneInfo.Utc;
            }

            var timezoneprofilemodel = new TimeZoneProfileUserModel();
            timezoneprofilemodel.Load(timezone);
            return PartialView("~/Areas/Common/Views/ProfileUser/_TimeZoneUserContent.cshtml", timezoneprofilemodel);
        }

        public IActionResult DeleteAllSubscriptions(long userId)
        {
            List<UserNotification> userNotifications = new List<UserNotification>();
            UserNotification usernotification;
            // The posted userId is replaced by the signed-in user's id, so the deletion always
            // targets the current user.
            userId = this.NavigationContextManager.UserId.Value;
            try
            {
                _subscriptionManager.DeleteUserSubscriptions(userId);
                string labelSuccess = this.UITranslationProvider.GetLabel("Generic.Notifications", "unsubscriptionSuccess");
                usernotification = new UserNotification("success", labelSuccess);
                userNotifications.Add(usernotification);

            }
            catch (Exception ex)
            {
                string labelError = this.UITranslationProvider.GetLabel("Generic.Notifications", "unsubscriptionError");
                usernotification = new UserNotification("error", labelError);
                userNotifications.Add(usernotification);
                Logger.Error(ex, "An error occurred while deleting the subscriptions for user : " + userId);
            }
            // Returns one notification in a list whether the deletion succeeded or failed.
            return Json(userNotifications);
        }

        /// <summary>
        /// Saves the posted grid option string for one metadata type, tagged with the user and the
        /// active language.
        /// </summary>
        [HttpPost]
        public IActionResult SaveUSerGridOption(long metadataTypeId, string userGridOption)
        {
            UserGridOptionManagementServiceResult saveResult = null;
            UserNotification usernotification;
            try
            {
                // A missing user or language id throws InvalidOperationException from Value and is
                // caught with the service errors.
                saveResult = _userGridOptionManagementService.Save(metadataTypeId, this.NavigationContextManager.UserId.Value, userGridOption, this.NavigationContextManager.ActiveLanguageId.Value);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible save user grid option for metadatatypeid :" + metadataTypeId);
                // Any failure becomes a bare 500 response with no notification body.
                return new StatusCodeResult(500);
            }

            usernotification = new UserNotification("success", saveResult.Result.GetDescription());

            // The single notification is wrapped in a sequence so the client gets the same array
            // shape as the other notification endpoints.
            return Json(usernotification.SingleItemAsEnumerable());

        }

        /// <summary>
        /// Returns the stored grid option parameters for one metadata type and the current user, or
        /// JSON null.
        /// </summary>
        [HttpPost]
        public IActionResult LoadUserGridOption(long metadataTypeId)
        {


            var metadataType = _metadataTypeService.GetById(metadataTypeId);
            // Saved options are looked up only when the metadata type resolved with an id and a
            // user is signed in.
            if (metadataType.Id.HasValue)
            {
                if (this.NavigationContextManager.UserId.HasValue)
                {
                    var userGridOption = _userGridOptionService.GetByMetadataTypeIdUserIdAndDomainId(metadataType.Id.Value, this.NavigationContextManager.UserId.Value, null, true);
                    if (userGridOption != null)
                    {
                        return Json(userGridOption.Parameters);
                    }
                }
            }
            // Reached when the type, the user id or the saved option is missing. The client then
            // receives a null JSON body.
            return Json(null);
        }

        /// <summary>
        /// Saves the chosen startup roles, startup domain and portal startup domains as three
        /// separate user settings, reloads the user, and returns one notification for the successes
        /// and one for the failures.
        /// </summary>
        [HttpPost]
        public IActionResult DefaultRight(LoggedUserActionsViewModel model)

        {
            List<UserNotification> userNotifications = new List<UserNotification>();

            try
            {
                //recuper le UserSetting default user Domain
                var settingUsageForUserSetting = _settingUsageService.GetByName("UserSettings");
                //recuper les values
                var valuesDefaultRoles = string.Join(",", model.DefaultRoles);
                // The id is written as text. Multi-value fields are comma-joined, so roles [3, 7]
                // become "3,7", the form GetProfile splits back into ids.
                var valuesDefaultDomian = model.SelectDefaultDomainId.ToString();
                // A null collection makes string.Join throw ArgumentNullException. The catch then
                // logs it, and an empty list is returned.
                var valuesPortalRoles = string.Join(",", model.PortalDefaultDomains);
                //recuper le UserSetting default user roles
                var settingDefinitionDefaultRightUserRoles = _settingDefinitionService.GetByKey("Usr_SelectedStartupRoles", settingUsageForUserSetting);

                //recuper le UserSetting default user domain
                var settingDefinitionDefaultRightUserDomain = _settingDefinitionService.GetByKey("Usr_SelectedStartupDomain", settingUsageForUserSetting);

                //recuper le UserSetting default user for _portal
                var settingDefinitionDefaultUserPortalDomains = _settingDefinitionService.GetByKey("Usr_SelectedPortalStartupDomains", settingUsageForUserSetting);


                // The three saves are independent, so one can succeed while another fails. The
                // combined notifications report each outcome by setting label.
                var resultRoles = _userSettingsServiceManagement.Save(valuesDefaultRoles, settingDefinitionDefaultRightUserRoles.Id.Value, this.NavigationContextManager.UserId.Value);
                var resultDomain = _userSettingsServiceManagement.Save(valuesDefaultDomian, settingDefinitionDefaultRightUserDomain.Id.Value, this.NavigationContextManager.UserId.Value);
                var resultPortalRoles = _userSettingsServiceManagement.Save(valuesPortalRoles, settingDefinitionDefaultUserPortalDomains.Id.Value, this.NavigationContextManager.UserId.Value);
                // The user is reloaded only after all three saves, so the reload sees every new
                // value.
                _userService.Reload(this.NavigationContextManager.UserId.Value);
                userNotifications = GenerateNotificationsOnDefaultRightsChange(resultRoles, resultDomain, resultPortalRoles);

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible change default role or domain for user ");
            }
            return Json(userNotifications);

        }

        /// <summary>
        /// Turns up to three setting results into at most two notifications. Successful settings
        /// are listed in a success notification and failed ones in an error notification, with
        /// their labels joined by commas.
        /// </summary>
        private List<UserNotification> GenerateNotificationsOnDefaultRightsChange(
               UserSettingsServiceResult userSettingServiceResultRolesDefault,
               UserSettingsServiceResult userSettingServiceResultDomainDefault,
               UserSettingsServiceResult userSettingServiceResultDefaultUserPortalDomains)
        {
            var userNotifications = new List<UserNotification>();
            var updatedEntities = new List<string>();
            var entitiesInError = new List<string>();

            // Results are sorted in call order: roles, then domain, then portal domains, which is
            // also the order of the labels in each message.
            ManageUserSettingUpdateResult(userSettingServiceResultRolesDefault, ref updatedEntities, ref entitiesInError);
            ManageUserSettingUpdateResult(userSettingServiceResultDomainDefault, ref updatedEntities, ref entitiesInError);
            ManageUserSettingUpdateResult(userSettingServiceResultDefaultUserPortalDomains, ref updatedEntities, ref entitiesInError);

            // For example, roles updated, domain NotExist and portal failed give one success
            // message naming the roles setting and one error message naming the portal setting.
            if (updatedEntities.Any())
            {
                string userNotificationtext = this.UITranslationProvider.GetLabel("UIUserProfile", "defaultRightsUpdateSuccess");
                var userNotificationSuccess = new UserNotification("success", userNotificationtext, string.Join(',', updatedEntities));
                userNotifications.Add(userNotificationSuccess);
            }

            if (entitiesInError.Any())
            {
                string userNotificationtext = this.UITranslationProvider.GetLabel("UIUserProfile", "defaultRightsUpdateError");
                var userNotificationError = new UserNotification("error", userNotificationtext, string.Join(',', entitiesInError));
                userNotifications.Add(userNotificationError);
            }

            return userNotifications;
        }

        /// <summary>
        /// Sorts one result into the success list, the error list, or neither.
        /// </summary>
        private static void ManageUserSettingUpdateResult(
                UserSettingsServiceResult userSettingServiceResultRolesDefault,
                ref List<string> updatedEntities,
                ref List<string> entitiesInError)
        {
            // NotExist is neither a success nor an error, so deleting a setting that was never
            // saved produces no message.
            if (userSettingServiceResultRolesDefault.IsSuccess)
            {
                updatedEntities.Add(userSettingServiceResultRolesDefault.SettingDefinition.GetLabel());
            }
            else if (userSettingServiceResultRolesDefault.ResultEnum != UserSettingServiceManagementResultEnum.NotExist)
            {
                entitiesInError.Add(userSettingServiceResultRolesDefault.SettingDefinition.GetLabel());
            }
        }

        /// <summary>
        /// Deletes the three default-right settings of the current user and reports each result
        /// through the same notification builder as DefaultRight.
        /// </summary>
        [HttpPost]
        public IActionResult DeleteDefaultRight()
        {
            List<UserNotification> userNotifications = new List<UserNotification>();
            try
            {
                //recuper le UserSetting default user Domain
                var settingUsageForUserSetting = _settingUsageService.GetByName("UserSettings");

                //recuper le UserSetting default user roles
                var settingDefinitionDefaultRightUserRoles = _settingDefinitionService.GetByKey("Usr_SelectedStartupRoles", settingUsageForUserSetting);

                //recuper le UserSetting default user domain
                var settingDefinitionDefaultRightUserDomain = _settingDefinitionService.GetByKey("Usr_SelectedStartupDomain", settingUsageForUserSetting);
                //recuper le UserSetting default user Domain
                var settingDefinitionDefaultUserPortalDomains = _settingDefinitionService.GetByKey("Usr_SelectedPortalStartupDomains", settingUsageForUserSetting);

                //Suppression des UserSetting
                var resultRoles = _userSettingsServiceManagement.Delete(settingDefinitionDefaultRightUserRoles.Id.Value, this.NavigationContextManager.UserId.Value);
                var resultDomain = _userSettingsServiceManagement.Delete(settingDefinitionDefaultRightUserDomain.Id.Value, this.NavigationContextManager.UserId.Value);
                var resultDefaultUserPortalDomains = _userSettingsServiceManagement.Delete(settingDefinitionDefaultUserPortalDomains.Id.Value, this.NavigationContextManager.UserId.Value);
                // When all three settings were missing, every result is NotExist, so the returned
                // list is empty.
                userNotifications = GenerateNotificationsOnDefaultRightsChange(resultRoles, resultDomain, resultDefaultUserPortalDomains);

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible change default role or domain for user ");
            }
            return Json(userNotifications);
        }

        /// <summary>
        /// Changes the user's default language and returns one notification in a list.
        /// </summary>
        [HttpPost]
        public IActionResult DefaultLanguage(LoggedUserActionsViewModel model)
        {

            var userNotifications = new List<UserNotification>();
            UserNotification userNotification = null;
            try
            {
                var user = this.NavigationContextManager.User;
                var messageRetour = string.Empty;
                // A missing language id returns an error before the context user is changed.
                if (model.DefaultLanguageId == null)
                {
                    messageRetour = RegistrationResultEnum.ErrorUpdateLangage.GetDescription();
                    userNotification = new UserNotification("error", messageRetour);
                    userNotifications.Add(userNotification);
                    return Json(userNotifications);
                }


                // The context's user object itself is changed before the update is sent, so the
                // new id stays on it even if the update fails.
                user.DefaultLanguageId = model.DefaultLanguageId.Value;
                // The cast throws InvalidCastException when the context user is not a User. The
                // catch logs it and returns an empty list.
                var result = UserManagementService.UpdateDefaultLanguage((User)user);
                messageRetour = result.Result.GetDescription();

                if (result.Result == RegistrationResultEnum.SuccessUpdateLanguage)
                {
                    userNotification = new UserNotification("success", messageRetour);
                }
                else
                {
                    userNotification = new UserNotification("error", messageRetour);
                }
                userNotifications.Add(userNotification);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible change language default for user ");
            }

            return Json(userNotifications);
        }
        /// <summary>
        /// Lists every role the user holds in any domain, once per role id, sorted by label and
        /// flagged when the role carries portal access.
        /// </summary>
        public JsonResult GetDefaultRoles()
        {
            // The later OrderBy on label decides the final order. Because OrderBy is stable, this
            // display-order sort only breaks ties between equal labels.
            var rolesAccessibles = this.ActiveUserRightsProvider.GetNavigationRights().AllUserRoleAndDomains.Select(r => r.Role).DistinctBy(r => r.Id).OrderBy(CalreVik.BLL.Core.Comparers.DefaultOrderer.DisplayOrderOrderer<Role>());

            var portalFeature = _applicationFeatureService.GetByName("FunctionalityAccess_Portal");
            // Each role needs its own role-right-feature lookup to compute HasPortalAccess, so the
            // number of queries grows with the number of roles.
            var returnedResult = rolesAccessibles.Select(r => new RoleSelectListItem()
            {
                RoleId = r.Id.Value,
                RoleLabel = r.GetLabel(),
                HasPortalAccess = _roleRightFeatureService.GetByRoleAndApplicationFeature(r.Id, portalFeature.Id) != null
            }).OrderBy(r => r.RoleLabel);
            return Json(returnedResult.ToList());
        }
        /// <summary>
        /// Lists the start pages the user may choose, sorted by label.
        /// </summary>
        public JsonResult GetStartPages()
        {
            var user = this.NavigationContextManager.User;

            // The advanced module page is offered only to users with the advanced module feature.
            bool userHaveAccessToAdvandedModulePage = _securityService.UserHasApplicationFeatureAccess(user, "FunctionalityAccess_AdvancedModule");

            var startPages = _startPageService.GetAllOrdered();

            // The page is removed by its internal name, so this string must match the name checked
            // in ChangeDefaultStartPage.
            if (!userHaveAccessToAdvandedModulePage)
            {
                startPages = startPages.Where(sp => sp.InternalName != "AdvancedModulePage");
            }

            var startpageViewModels = startPages.Select(sp =>
            {
                var spViewModel = new StartPageViewModel();
                spViewModel.Load(sp);
                return spViewModel;
            }).ToList();
            // Sorting by label replaces the service order, except that pages with equal labels
            // keep the service order because the sort is stable.
            startpageViewModels = startpageViewModels.OrderBy(r => r.Label).ToList();
            return Json(startpageViewModels.ToList());
        }

        /// <summary>
        /// Saves the chosen start page. The advanced module page also needs a parameter, which is
        /// saved with it, while any other page clears a stored parameter. The context is updated to
        /// match.
        /// </summary>
        [HttpPost]
        public IActionResult ChangeDefaultStartPage(LoggedUserActionsViewModel model)
        {

            List<UserNotification> userNotifications = new List<UserNotification>();
            UserNotification userNotification = null;
            try
            {
                // A null DefaultStartPageId throws InvalidOperationException. The catch logs it
                // and returns an empty list.
                var startPageSelected = _startPageService.GetById(model.DefaultStartPageId.Value);

                // The save is skipped only for the advanced module page without a parameter. Every
                // other combination goes on to the save.
                if (!(startPageSelected.InternalName == "AdvancedModulePage" && model.DefaultStartPageParameter == null))
                {
                    var settingUsageForUserSetting = _settingUsageService.GetByName("UserSettings");

                    //recuper le UserSetting default user StartupPage
                    var settingDefinitionDefaultUserStartPage = _settingDefinitionService.GetByKey("Usr_SelectedStartPage", settingUsageForUserSetting);

                    // The start page id is stored as text under its own setting, apart from its
                    // parameter.
                    var result = _userSettingsServiceManagement.Save(startPageSelected.Id.ToString(), settingDefinitionDefaultUserStartPage.Id.Value, this.NavigationContextManager.UserId.Value);

                    string resultLabel = result.ResultEnum.GetDescription();

                    // The parameter is saved or deleted only after the page itself saved, so a
                    // failed page save leaves the stored parameter as it was.
                    if (result.ResultEnum == UserSettingServiceManagementResultEnum.CreateSuccess || result.ResultEnum == UserSettingServiceManagementResultEnum.UpdateSuccess)
                    {
                        //recuper le UserSetting default user StartupPageParameter
                        var settingDefinitionDefaultUserStartPageParameter = _settingDefinitionService.GetByKey("Usr_SelectedStartPageParameter", settingUsageForUserSetting);



                        //si ce n'est pas la page standard, on sauvegarde le parametre sinon on supprime une eventuelle sauvegarde existante
                        if (startPageSelected.InternalName == "AdvancedModulePage")
                        {
                            // For the advanced module page, result is replaced by the parameter
                            // save, so that save's outcome decides the notification type below.
                            result = _userSettingsServiceManagement.Save(model.DefaultStartPageParameter.ToString(), settingDefinitionDefaultUserStartPageParameter.Id.Value, this.NavigationContextManager.UserId.Value);
                        }
                        else
                        {
                            // For any other page, the stored parameter is deleted and cleared from
                            // the context, so the page does not open with a parameter left over
                            // from an earlier choice.
                            _userSettingsServiceManagement.Delete(settingDefinitionDefaultUserStartPageParameter.Id.Value, this.NavigationContextManager.UserId.Value);
                            this.NavigationContextManager.StartPageParameter = null;
                        }

                        //mise a jour du user context 
                        this.NavigationContextManager.StartPageId = startPageSelected.Id;

                        // The context start page is set after the page save alone, even if the
                        // parameter save below fails.
                        if (result.ResultEnum == UserSettingServiceManagementResultEnum.CreateSuccess || result.ResultEnum == UserSettingServiceManagementResultEnum.UpdateSuccess)
                        {
                            userNotification = new UserNotification("success", resultLabel, settingDefinitionDefaultUserStartPage.GetLabel());
                            this.NavigationContextManager.StartPageParameter = model.DefaultStartPageParameter.ToString();
                        }
                        else
                        {
                            userNotification = new UserNotification("error", resultLabel, settingDefinitionDefaultUserStartPage.GetLabel());
                        }
                    }
                    else
                    {
                        userNotification = new UserNotification("error", resultLabel, settingDefinitionDefaultUserStartPage.GetLabel());
                    }
                }
                else
                {
                    // An error notification is built when the advanced module page is chosen
                    // without a parameter, and nothing is saved.
                    var labelMessage = this.UITranslationProvider.GetLabel("UIUserProfile", "noParameterDefineNotification");
                    userNotification = new UserNotification("error", labelMessage);
                }
                userNotifications.Add(userNotification);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Not possible change default start page for user ");
            }
            return new JsonResult(userNotifications);

        }

        /// <summary>
        /// Lists the metadata types readable with the user's startup domain and roles, restricted
        /// to licensed categories and sorted by label.
        /// </summary>
        public JsonResult GetMetadataTypesForStartupDomainAndRoles()
        {
            long startupDomainId;
            List<long> roleIds;
            var user = this.NavigationContextManager.User;

            var userSetting = user.UserSettings;
            var userRights = this.ActiveUserRightsProvider.GetNavigationRights();
            // The saved startup domain and roles are used only when both are present. Otherwise
            // the security service supplies a default startup domain and role set.
            if (!userSetting.StartupDomain.HasValue ||
                userSetting.StartupRoles == null ||
                !userSetting.StartupRoles.Any())
            {
                var startUpRightsForUser = _securityService.GetDefaultStartupRightsForUser(user);
                startupDomainId = startUpRightsForUser.Domain.Id.Value;
                roleIds = startUpRightsForUser.RoleIds;
            }
            else
            {
                startupDomainId = userSetting.StartupDomain.Value;
                roleIds = userSetting.StartupRoles.ToList();
            }
            // Category ids allowed by licensing, used as the final filter on the types found
            // below.
            var allowedMetadataCategoryIds = _metadataCategoryManagementService.GetAllForLicensing().Select(mc => mc.Id).ToList();
            // Keeps rights that allow reading, that are in the startup domain and that belong to
            // one of the startup roles. For example, domain 5 with roles {4, 9} keeps a right with
            // AllowRead true, domain 5 and role 9.
            var metadataTypeIdsAccessibleForStartupDefinition = userRights.AllUserDomainRoleMetadataRights.Where(drmr =>
                        {
                            return drmr.AllowRead && drmr.DomainId == startupDomainId && roleIds.Contains(drmr.RoleId.Value);
                        }
             ).Select(drmr => drmr.MetadataTypeId.Value).ToList();
            // Types whose category is not in the licensed list are dropped even when a role grants
            // read access.
            var metadataTypes = _metadataTypeService.GetByIds(metadataTypeIdsAccessibleForStartupDefinition).Where(m => allowedMetadataCategoryIds.Contains(m.MetadataCategoryId)).ToList();
            var userMetadataTypesAvailable = metadataTypes.Select(sp =>
            {
                return new SelectListItem(sp.GetLabel(), sp.Id.ToString());
            });
            // Items are sorted by label text, and the value is the type id as a string.
            userMetadataTypesAvailable = userMetadataTypesAvailable.OrderBy(r => r.Text).ToList();

            return Json(userMetadataTypesAvailable.ToList());

        }
    }
}
