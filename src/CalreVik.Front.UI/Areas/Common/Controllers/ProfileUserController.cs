/*
 * Serves the signed-in user's profile area: partial views for the profile, picture upload,
 * password reset and time zone, plus JSON endpoints that read and save per-user settings such as
 * startup roles and domains, portal startup domains, default language, start page and grid
 * options. Most actions follow the same path: look up the "UserSettings" setting usage, resolve a
 * setting definition by key, then save, delete or read the value under that definition id for the
 * current user id taken from NavigationContextManager. Several actions also write the new value
 * into NavigationContextManager so the current session sees it at once. Startup roles are stored
 * as a comma-joined id string by DefaultRight and parsed back in GetProfile, so both sides must
 * keep that format. Save results become UserNotification objects, returned as JSON or registered
 * with the notification manager before a redirect.
 */
namespace CalreVik.Front.UI.Areas.Common.Controllers;

using Contracts.Constants.Ajax;
using Framework.Helpers;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Authorization;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Linq;

/// <summary>
/// Actions use the services and NavigationContextManager reached through UserPictureController,
/// whose SavePicture handles the uploads sent to PostPicture.
/// </summary>
[Area("Common")]
public class ProfileUserController : UserPictureController
{
    #region constant and variables

    /// <summary>
    /// Shared by all instances; logs picture uploads and the failures caught in the time zone, grid
    /// option, default rights, language and start page actions.
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    #endregion

    #region constructor

    public ProfileUserController()
    {
    }
    #endregion

    #region methods

    /// <summary>
    /// Builds the read-only profile of another user by id, with help, the profile button and a
    /// collapsed left menu switched on; among the actions here only this one carries
    /// RequireAuthentication.
    /// </summary>
    [RequireAuthentication]
    public IActionResult Profile(int id)
    {
        Models.ProfileUser.ProfileUserModel model = new()
        {
            DisplayingHelp = true,
            DisplayingUserProfileButton = true,
            LeftMenuIsCollapsed = true
        };
        var user = this.UserService.GetById(id, false, false);
        model.LoadUserIdentity(user);
        return this.PartialView("~/Areas/Common/Views/ProfileUser/_ProfileOtherUser.cshtml", model);
    }

    /// <summary>
    /// Assembles the current user's own profile: active role labels, reachable domains, selected
    /// domain and roles, start page, visible languages, and the stored startup defaults with a
    /// portal-access flag per default domain.
    /// </summary>
    public IActionResult GetProfile()
    {
        var model = new Models.ProfileUser.ProfileUserModel();

        var userExtendedInfo = this.NavigationContextManager.User;

        var settingUsage = this.SettingUsageService.GetByName("UserSettings");

        var userSettings = this.UserSettingService.GetForUser(this.NavigationContextManager.UserId);
        // Labels of the roles active for the current domain; ids whose role lookup returns null
        // are skipped rather than failing.
        List<string> currentRoles = new();
        foreach (long roleId in this.NavigationContextManager.ActiveRoleIdsForCurrentDomain)
        {
            var currentRole = this.RoleService.GetById(roleId, true, false);
            if (currentRole is not null)
            {
                currentRoles.Add(currentRole.GetLabel());
            }
        }

        // Domains come from every role in SelectedRoleIds, not only the active ones, so this list
        // can be wider than the one behind currentRoles.
        IEnumerable<long> domainsId = this.UserSecurityService.GetAllDomainsAcrossRoles(
                userExtendedInfo,
        this.NavigationContextManager.SelectedRoleIds).Select(d => (long)d.Id);

        // Each domain id costs a separate DomainService lookup; the items are sorted by label.
        model.LoggedUserActions.DomainsForUser = domainsId.Select(l =>
        {
            var domain = this.DomainService.GetById(l, false, false);
            return new Framework.UIComponentModel.DomainSelectListItem()
            {
                DomainLabel = domain.GetLabel(),
                DomainId = domain.Id.GetValueOrThrow(),
            };
        }).OrderBy(d => d.DomainLabel);

        // SelectedDomainId stays null when no active domain is set.
        model.LoggedUserActions.SelectedDomainId = this.NavigationContextManager.ActiveDomain?.Id;
        model.LoggedUserActions.SelectedRoles = this.NavigationContextManager.SelectedRoleIds;
        model.LoggedUserActions.DefaultStartPageId = this.NavigationContextManager.StartPageId;

        // The parameter is held as a string; an empty string, which ChangeDefaultStartPage writes
        // for a page without a parameter, is skipped here so long.Parse is not reached, and
        // long.Parse throws on any non-numeric value.
        if (this.NavigationContextManager.StartPageParameter != null
         && !string.IsNullOrEmpty(this.NavigationContextManager.StartPageParameter))
        {
            model.LoggedUserActions.DefaultStartPageParameter = long.Parse(this.NavigationContextManager.StartPageParameter);
        }

        // Language items carry the label as text and the id as value, sorted by label.
        model.LoggedUserActions.Languages = this.LanguageService.GetAllVisible().Select(l =>
        {
            return new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString());
        }).OrderBy(l => l.Text);

        // The three definitions use the same keys and "UserSettings" usage as DefaultRight and
        // DeleteDefaultRight, so this reads what those actions write.
        var settingDefinitionDefaultRightUserRoles = this.SettingDefinitionService.GetByKey("Usr_SelectedStartupRoles", settingUsage);

        var settingDefinitionDefaultRightUserDomain = this.SettingDefinitionService.GetByKey("Usr_SelectedStartupDomain", settingUsage);

        var settingDefinitionDefaultUserPortalDomains = this.SettingDefinitionService.GetByKey("Usr_SelectedPortalStartupDomains", settingUsage);

        // Each of these is null when the user has never saved that setting or DeleteDefaultRight
        // removed it.
        var userSettingDefaultRightUserDomain = userSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDefaultRightUserDomain.Id);

        var userSettingDefaultRightUserRoles = userSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDefaultRightUserRoles.Id);

        var userSettingDefaultUserPortalDomains = userSettings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionDefaultUserPortalDomains.Id);

        // Parses the stored startup role ids written by DefaultRight: "3,7" gives [3, 7], "5"
        // gives [5], and null or empty leaves the list empty. Convert.ToInt64 throws
        // FormatException on a non-numeric part.
        List<long> roleIdDefaultRoles = new();

        if (userSettingDefaultRightUserRoles != null)
        {
            var defaultRoleValue = userSettingDefaultRightUserRoles.GetStringValue();

            if (!string.IsNullOrEmpty(defaultRoleValue))
            {
                // The single-value branch gives the same result Split would give for a string with
                // no comma.
                if (defaultRoleValue.Contains(","))
                {
                    string[] defaultRoleValueSplit = defaultRoleValue.Split(',');
                    foreach (string roleIdValue in defaultRoleValueSplit)
                    {
                        roleIdDefaultRoles.Add(System.Convert.ToInt64(roleIdValue));
                    }
                }
                else
                {
                    roleIdDefaultRoles.Add(System.Convert.ToInt64(defaultRoleValue));
                }
            }
        }

        // Collects every role id that holds the portal feature, with duplicates removed, to mark
        // default domains reachable through the portal.
        var applicationFeaturePortal = this.ApplicationFeatureService.GetByInternalName("FunctionalityAccess_Portal");

        List<long> rolesIdsPortal = this.RoleRightFeatureService.GetForApplicationFeatureId(applicationFeaturePortal.Id.GetValueOrThrow()).Select(rrf => rrf.RoleId).Distinct().ToList();

        // Example: portal roles {2, 5, 9} and default roles {5, 7} give {5}. The intersection is
        // deferred, so it is recomputed each time the loop below enumerates it.
        var rolesIdstransOfDefaultRolesAndPortalAccess = rolesIdsPortal.Intersect(roleIdDefaultRoles);

        // Each RoleAndDomain pairs a role with a domain; grouping by Domain yields one entry per
        // domain holding every default role that reaches it.
        IEnumerable<CalreVik.BLL.Services.Security.UserSecurity.RoleAndDomain> roleAndDomainDefaultRolesWithPortalAccess = this.UserSecurityService.GetAllRoleDomainsForRoles(userExtendedInfo, roleIdDefaultRoles);

        var domains = roleAndDomainDefaultRolesWithPortalAccess.GroupBy(rd => rd.Domain);

        foreach (var domain in domains)
        {
            // HasPortalAccess is true when any role reaching this domain is both a default role
            // and a portal role: with {5} from above, a domain reached by roles 5 and 7 is marked,
            // one reached only by 7 is not.
            Framework.UIComponentModel.DomainSelectListItem domainSelectListItem = new()
            {
                DomainId = domain.Key.Id.GetValueOrThrow(),
                DomainLabel = domain.Key.GetLabel(),
                HasPortalAccess = domain.Select(rd => rd.RoleId.GetValueOrThrow()).Intersect(rolesIdstransOfDefaultRolesAndPortalAccess).Any(),
            };
            model.LoggedUserActions.DomainsDefaultByRolesDefault.Add(domainSelectListItem);
        }

        model.LoggedUserActions.DomainsDefaultByRolesDefault.OrderBy(d => d.DomainLabel);

        // LoadUser receives the raw user setting objects, each possibly null, rather than the
        // parsed role list.
        model.LoadUser(userExtendedInfo, currentRoles, userSettingDefaultRightUserDomain, userSettingDefaultRightUserRoles, userSettingDefaultUserPortalDomains);

        return this.PartialView("~/Areas/Common/Views/ProfileUser/_ProfileUser.cshtml", model);
    }

    /// <summary>
    /// Builds an empty model for the picture upload form; the files themselves arrive through
    /// PostPicture.
    /// </summary>
    [HttpGet]
    public IActionResult UpdateUserPicture()
    {
        var model = new Models.ProfileUser.ProfileUserModel();

        var user = this.UserService.GetById((long)this.NavigationContextManager.UserId, false, false);
        return this.PartialView("~/Areas/Common/Views/ProfileUser/_UpdateUserPicture.cshtml", model);
    }

    /// <summary>
    /// AlreadyExistingPassword tells the form whether a current password must be entered: true when
    /// a password hash is stored, false for accounts without one.
    /// </summary>
    [HttpGet]
    public IActionResult ResetPassword()
    {
        var user = this.UserService.GetById((long)this.NavigationContextManager.UserId, false, false);
        var model = new Models.ProfileUser.ResetPasswordViewModel()
        {
            AlreadyExistingPassword = !string.IsNullOrEmpty(user.PasswordHash)
        };
        return this.PartialView("~/Areas/Common/Views/ProfileUser/_ResetPassword.cshtml", model);
    }

    /// <summary>
    /// Handles the password change and always answers with JSON: field errors come back in
    /// modelState under the field they belong to, while service-level outcomes come back as a
    /// NotificationMessage typed "error" or "success".
    /// </summary>
    public IActionResult ResetPassword(Models.ProfileUser.ResetPasswordViewModel model)
    {
        if (this.ModelState.IsValid)
        {
            var userNotification = default(BLL.Notification.UserNotification);
            var user = this.UserService.GetById((long)this.NavigationContextManager.UserId, false, false);

            // The current password is required only when the submitted model says one exists;
            // checking it before the service keeps an empty field from reaching the reset.
            if (model.AlreadyExistingPassword && string.IsNullOrEmpty(model.OldPassword))
            {
                this.ModelState.AddModelError(nameof(model.OldPassword), this.UITranslationProvider.GetLabel("UI.LoginPage", "ErrorPasswordMandatory"));
                return this.Json(new
                {
                    requestStatus = RequestStatusEnum.Failure.ToString(),
                    modelState = this.ModelState
                });
            }

            // The service receives the submitted model, the loaded user and the current user id.
            var result = this.UserPasswordResetService.ResetPassword(model, user, this.NavigationContextManager.UserId.GetValueOrThrow());

            // A wrong current password is attached to OldPassword so the form shows it beside that
            // field.
            if (result.Result == BLL.Password.PasswordResetResultEnum.ErrorOnCurrentPassword)
            {
                this.ModelState.AddModelError(nameof(model.OldPassword), result.Result.GetDescription());
                return this.Json(new
                {
                    requestStatus = RequestStatusEnum.Failure.ToString(),
                    modelState = this.ModelState
                });
            }

            // Reusing the old password is attached to ConfirmPassword instead.
            if (result.Result == BLL.Password.PasswordResetResultEnum.PasswordTheSameAsOldOne)
            {
                this.ModelState.AddModelError(nameof(model.ConfirmPassword), result.Result.GetDescription());
                return this.Json(new
                {
                    requestStatus = RequestStatusEnum.Failure.ToString(),
                    modelState = this.ModelState
                });
            }

            // Only Failure becomes an error notification; every other result, including ones not
            // named above, falls to the success branch with that result's description as the
            // message.
            if (result.Result == BLL.Password.PasswordResetResultEnum.Failure)
            {
                userNotification = new BLL.Notification.UserNotification()
                {
                    Type = "error",
                    Message = result.Result.GetDescription(),
                };

                return new Microsoft.AspNetCore.Mvc.JsonResult(new
                {
                    requestStatus = RequestStatusEnum.Failure,
                    NotificationMessage = userNotification
                });
            }
            else
            {
                userNotification = new BLL.Notification.UserNotification()
                {
                    Type = "success",
                    Message = result.Result.GetDescription(),
                };

                return new Microsoft.AspNetCore.Mvc.JsonResult(new
                {
                    requestStatus = RequestStatusEnum.Success,
                    NotificationMessage = userNotification
                });
            }
        }

        // With invalid model state the missing-old-password error is still added so it shows with
        // the other validation errors; either way the response is a failure carrying modelState.
        if (model.AlreadyExistingPassword && string.IsNullOrEmpty(model.OldPassword))
        {
            this.ModelState.AddModelError(nameof(model.OldPassword), this.UITranslationProvider.GetLabel("UI.LoginPage", "ErrorPasswordMandatory"));
            return this.Json(new
            {
                requestStatus = RequestStatusEnum.Failure.ToString(),
                modelState = this.ModelState
            });
        }

        return this.Json(new
        {
            requestStatus = RequestStatusEnum.Failure.ToString(),
            modelState = this.ModelState
        });
    }

    /// <summary>
    /// Logs the file count and passes the uploaded files to SavePicture for the current user. An
    /// empty JSON object means success; any other result is turned into an exception with its
    /// description, and every caught exception is logged and returned as plain text holding its
    /// message, so the client tells the cases apart by response type.
    /// </summary>
    [HttpPost]
    public IActionResult PostPicture(Models.ProfileUser.ProfileUserModel model)
    {
        try
        {
            Logger.Info("New users pictures uploaded : " + model.UserPicture.Count().ToString() + " files");
            var result = this.SavePicture(this.NavigationContextManager.User, model.UserPicture.ToList(), (long)this.NavigationContextManager.UserId);
            if (result == BLL.Enums.PictureUpdateResult.PictureUploaded)
            {
                return this.Json(new { });
            }
            else
            {
                throw new Exception(result.GetDescription());
            }
        }
        catch (Exception x)
        {
            Logger.Warn(x, "Error while updating user picture");
            return Content(x.Message);
        }
    }

    /// <summary>
    /// Saves the chosen time zone id and always redirects to the dashboard; the outcome reaches the
    /// user through the notification manager rather than the response.
    /// </summary>
    public IActionResult ChangeTimeZone(string TimeZoneUser)
    {
        var notificationList = new List<BLL.Notification.UserNotification>();
        var userNotificationManager = this.GetService<BLL.Notification.IUserNotificationManager>();
        var notification = default(BLL.Notification.UserNotification);
        try
        {
            // FindSystemTimeZoneById throws for an unknown id, which skips the save and lands in
            // the catch; the value stored is the id of the zone found.
            TimeZoneInfo targetTimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneUser);

            var settingUsage = this.SettingUsageService.GetByName("UserSettings");
            var settingDefinitionTimeZone = this.SettingDefinitionService.GetByKey("Usr_SelectedTimeZone", settingUsage);

            // Save takes the value, the setting definition id and the user id, the argument order
            // every Save call here uses.
            var serviceResult = this.UserSettingsServiceManagement.Save(targetTimeZone.Id, settingDefinitionTimeZone.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            string message = serviceResult.ResultEnum.GetDescription();
            if (serviceResult.ResultEnum == CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.Success
                || serviceResult.ResultEnum == CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.Updated)
            {
                notification = new BLL.Notification.UserNotification("success", message, settingDefinitionTimeZone.GetLabel());
                // The session time zone changes only when the save reported Success or Updated, so
                // a failed save leaves the current session as it was.
                this.NavigationContextManager.UserTimeZone = targetTimeZone.Id;
            }
            else
            {
                notification = new BLL.Notification.UserNotification("error", message, settingDefinitionTimeZone.GetLabel());
            }
            notificationList.Add(notification);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Not possible change timezone for user ");
        }

        userNotificationManager.RegisterNotification(notification);
        return RedirectToAction("Index", "Dashboard", new { area = "Dashboard" });
    }

    /// <summary>
    /// Renders the time zone panel for the session time zone, falling back to UTC when none is set;
    /// an id the system does not know makes FindSystemTimeZoneById throw.
    /// </summary>
    public IActionResult GetTimeZoneUser()
    {
        TimeZoneInfo userTimeZone;
        if (!string.IsNullOrEmpty(this.NavigationContextManager.UserTimeZone))
        {
            userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(this.NavigationContextManager.UserTimeZone);
        }
        else
        {
            userTimeZone = TimeZoneInfo.Utc;
        }

        Models.ProfileUser.TimeZoneProfileUserModel timeZoneProfileUserModel = new();
        timeZoneProfileUserModel.Load(userTimeZone);
        return this.PartialView("~/Areas/Common/Views/ProfileUser/_TimeZoneUserContent.cshtml", timeZoneProfileUserModel);
    }

    /// <summary>
    /// Stores a grid layout per metadata type, optional domain and active language. Newtonsoft.Json
    /// with StringEnumConverter saves enum values by name rather than number, and
    /// LoadUserGridOption later returns this string as Parameter.
    /// </summary>
    [HttpPost]
    public IActionResult SaveUSerGridOption(long metadataTypeId, BLL.UserGridOption.UserGridOptionParameters userGridOption, long? domainId)
    {
        var serviceResult = default(CalreVik.BLL.Services.UserGridOptions.UserGridOptionManagementServiceResult);
        try
        {
            var serializeOptions = new Newtonsoft.Json.JsonSerializerSettings();
            serializeOptions.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
            string parameter = Newtonsoft.Json.JsonConvert.SerializeObject(userGridOption, serializeOptions);
            var languageId = (long)this.NavigationContextManager.ActiveLanguage.Id;
            serviceResult = this.UserGridOptionManagementService.Save(metadataTypeId, (long)this.NavigationContextManager.UserId, parameter, languageId, domainId);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Not possible save user grid option for metadatatypeid :" + metadataTypeId);
            serviceResult.Result = CalreVik.BLL.Services.UserGridOptions.UserGridOptionManagementResultEnum.Failure;
        }

        // Success and Updated both count as saved; the JSON carries the notification as a one-item
        // sequence plus a Success flag.
        string statusSaved = serviceResult.Result == CalreVik.BLL.Services.UserGridOptions.UserGridOptionManagementResultEnum.Success || serviceResult.Result == CalreVik.BLL.Services.UserGridOptions.UserGridOptionManagementResultEnum.Updated ? "success" : "error";
        var notification = new BLL.Notification.UserNotification(statusSaved, serviceResult.Result.GetDescription(), null);

        return new Microsoft.AspNetCore.Mvc.JsonResult(new { NotificationMessage = notification.SingleItemAsEnumerable(), Success = statusSaved == "success" });
    }

    /// <summary>
    /// Returns the stored grid options for the current user, metadata type and active domain, or a
    /// JSON null when the type has no id, no user is set, or nothing is stored.
    /// IsLanguageConfigured tells the caller whether the options were saved under the language now
    /// active.
    /// </summary>
    [HttpPost]
    public IActionResult LoadUserGridOption(long metadataTypeId)
    {
        var metadataType = this.MetadataTypeService.GetById(metadataTypeId, true, false);

        if (metadataType.Id.HasValue && this.NavigationContextManager.UserId.HasValue)
        {
            var userGridOption = this.UserGridOptionService.GetByMetadataTypeIdUserIdAndDomainId((long)metadataType.Id, (long)this.NavigationContextManager.UserId, this.NavigationContextManager.ActiveDomain.Id, true);

            if (userGridOption != null)
            {
                return this.Json(new { Parameter = userGridOption.Parameters, IsLanguageConfigured = this.NavigationContextManager.ActiveLanguageId == userGridOption.LanguageId });
            }
        }

        return this.Json(null);
    }

    /// <summary>
    /// Saves the startup roles, startup domain and portal startup domains as three separate
    /// settings, then reloads the user so later reads see the new values. An exception is logged
    /// and the list returned as it stood, which is empty when the failure came before the
    /// notifications were built.
    /// </summary>
    [HttpPost]
    public IActionResult DefaultRight(CalreVik.Front.UI.Models.Shared.LoggedUserActionsViewModel model)
    {
        List<BLL.Notification.UserNotification> listUserNotification = new();

        try
        {
            var settingUsageUserSettings = this.SettingUsageService.GetByName("UserSettings");
            // Roles are joined with commas, the format GetProfile splits back: [3, 7] becomes
            // "3,7"; an empty selection stores an empty string, which GetProfile reads as no
            // default roles.
            var selectedDefaultRolesId = string.Join(",", model.DefaultRoles);
            var selectedDefaultDomainId = model.SelectDefaultDomainId.ToString();
            var selectedDefaultUserPortalDomains = string.Join(",", model.PortalDefaultDomains);
            var settingDefinitionDefaultRight = this.SettingDefinitionService.GetByKey("Usr_SelectedStartupRoles", settingUsageUserSettings);
            var settingDefinitionDefaultDomain = this.SettingDefinitionService.GetByKey("Usr_SelectedStartupDomain", settingUsageUserSettings);
            var settingDefinitionDefaultUserPortalDomains = this.SettingDefinitionService.GetByKey("Usr_SelectedPortalStartupDomains", settingUsageUserSettings);
            // The three saves are independent: one failing neither stops nor undoes the others,
            // and each result is reported separately.
            var serviceResultRoleDefault = this.UserSettingsServiceManagement.Save(selectedDefaultRolesId, settingDefinitionDefaultRight.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            var serviceResultDomainDefault = this.UserSettingsServiceManagement.Save(selectedDefaultDomainId, settingDefinitionDefaultDomain.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            var serviceResultDefaultUserPortalDomains = this.UserSettingsServiceManagement.Save(selectedDefaultUserPortalDomains, settingDefinitionDefaultUserPortalDomains.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            this.UserService.Reload((long)this.NavigationContextManager.UserId);
            listUserNotification = this.GenerateNotificationsOnDefaultRightsChange(serviceResultRoleDefault, serviceResultDomainDefault, serviceResultDefaultUserPortalDomains);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Not possible change default role or domain for user ");
        }

        return this.Json(listUserNotification);
    }

    /// <summary>
    /// Sorts the three save results into updated and failed setting labels and builds at most two
    /// notifications, one success naming all updated settings and one error naming all failed ones,
    /// each with its labels comma-joined. Example: roles updated, domain unchanged and portal
    /// domains failed give a success for the roles label and an error for the portal label; three
    /// NoChange results give an empty list.
    /// </summary>
    private List<BLL.Notification.UserNotification> GenerateNotificationsOnDefaultRightsChange(CalreVik.BLL.Services.UserSettings.UserSettingsServiceResult userSettingServiceResultRolesDefault, CalreVik.BLL.Services.UserSettings.UserSettingsServiceResult userSettingServiceResultDomainDefault, CalreVik.BLL.Services.UserSettings.UserSettingsServiceResult userSettingServiceResultDefaultUserPortalDomains)
    {
        List<BLL.Notification.UserNotification> listUserNotification = new();
        List<string> listNameEntitiesUpdated = new();
        List<string> listNameEntitiesInError = new();
        ManageUserSettingUpdateResult(userSettingServiceResultRolesDefault, ref listNameEntitiesUpdated, ref listNameEntitiesInError);
        ManageUserSettingUpdateResult(userSettingServiceResultDomainDefault, ref listNameEntitiesUpdated, ref listNameEntitiesInError);
        ManageUserSettingUpdateResult(userSettingServiceResultDefaultUserPortalDomains, ref listNameEntitiesUpdated, ref listNameEntitiesInError);

        if (listNameEntitiesUpdated.Any())
        {
            var successUpdateMessage = this.UITranslationProvider.GetLabel("UIUserProfile", "defaultRightsUpdateSuccess");
            CalreVik.Front.BLL.Notification.UserNotification notificationDefaultRightsUpdateSuccess = new("success", successUpdateMessage, string.Join(',', listNameEntitiesUpdated));
            listUserNotification.Add(notificationDefaultRightsUpdateSuccess);
        }

        if (listNameEntitiesInError.Any())
        {
            var errorUpdateMessage = this.UITranslationProvider.GetLabel("UIUserProfile", "defaultRightsUpdateError");
            CalreVik.Front.BLL.Notification.UserNotification notificationDefaultRightsUpdateError = new("error", errorUpdateMessage, string.Join(',', listNameEntitiesInError));
            listUserNotification.Add(notificationDefaultRightsUpdateError);
        }

        return listUserNotification;
    }

    /// <summary>
    /// A success adds the setting's label to updatedEntities; any other result adds it to
    /// entitiesInError unless it is NoChange, which lands in neither list. Both lists are changed
    /// in place.
    /// </summary>
    private static void ManageUserSettingUpdateResult(CalreVik.BLL.Services.UserSettings.UserSettingsServiceResult userSettingServiceResultRolesDefault, ref List<string> updatedEntities, ref List<string> entitiesInError)
    {
        if (userSettingServiceResultRolesDefault.IsSuccess)
        {
            updatedEntities.Add(userSettingServiceResultRolesDefault.SettingDefinition.GetLabel());
        }
        else
        {
            if (userSettingServiceResultRolesDefault.ResultEnum != CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.NoChange)
            {
                entitiesInError.Add(userSettingServiceResultRolesDefault.SettingDefinition.GetLabel());
            }
        }
    }

    /// <summary>
    /// Removes the same three startup settings and reports each deletion through the same
    /// notification builder as DefaultRight.
    /// </summary>
    [HttpPost]
    public IActionResult DeleteDefaultRight()
    {
        List<BLL.Notification.UserNotification> listUserNotification = new();

        try
        {
            var settingUsageUserSettings = this.SettingUsageService.GetByName("UserSettings");
            var settingDefinitionDefaultRights = this.SettingDefinitionService.GetByKey("Usr_SelectedStartupRoles", settingUsageUserSettings);
            var settingDefinitionDefaultDomain = this.SettingDefinitionService.GetByKey("Usr_SelectedStartupDomain", settingUsageUserSettings);
            var settingDefinitionDefaultUserPortalDomains = this.SettingDefinitionService.GetByKey("Usr_SelectedPortalStartupDomains", settingUsageUserSettings);
            var serviceResultRoleDefault = this.UserSettingsServiceManagement.Delete(settingDefinitionDefaultRights.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            var serviceResultDomainDefault = this.UserSettingsServiceManagement.Delete(settingDefinitionDefaultDomain.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            var serviceResultDefaultUserPortalDomains = this.UserSettingsServiceManagement.Delete(settingDefinitionDefaultUserPortalDomains.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
            listUserNotification = this.GenerateNotificationsOnDefaultRightsChange(serviceResultRoleDefault, serviceResultDomainDefault, serviceResultDefaultUserPortalDomains);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Not possible change default role or domain for user ");
        }

        return this.Json(listUserNotification);
    }

    /// <summary>
    /// Sets the default language on the session user and saves it through UserManagementService;
    /// SavedSuccessFully gives a success notification and any other result an error one.
    /// </summary>
    [HttpPost]
    public IActionResult DefaultLanguage(CalreVik.Front.UI.Models.Shared.LoggedUserActionsViewModel model)
    {
        List<BLL.Notification.UserNotification> listUserNotification = new();
        var userNotification = default(BLL.Notification.UserNotification);
        try
        {
            var user = this.NavigationContextManager.User;
            var message = string.Empty;
            if (!model.DefaultLanguageId.HasValue)
            {
                message = CalreVik.Front.BLL.Security.UserManagement.RegistrationResultEnum.NoUserDefaultLanguage.GetDescription();
                userNotification = new BLL.Notification.UserNotification("error", message, null);
                listUserNotification.Add(userNotification);
            }
            user.DefaultLanguageId = model.DefaultLanguageId.Value;
            var operationResult = this.UserManagementService.UpdateDefaultLanguage((CalreVik.BLL.Core.Entities.Users.User)user);
            message = operationResult.Result.GetDescription();
            if (operationResult.Result == Front.BLL.Security.UserManagement.RegistrationResultEnum.SavedSuccessFully)
            {
                userNotification = new BLL.Notification.UserNotification("success", message, null);
            }
            else
            {
                userNotification = new BLL.Notification.UserNotification("error", message, null);
            }

            listUserNotification.Add(userNotification);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Not possible change language default for user ");
        }

        return this.Json(listUserNotification);
    }

    /// <summary>
    /// Lists each role the user holds in any domain once, by id, flagged when it holds the portal
    /// feature. The final sort on label decides the order, with display order kept only among equal
    /// labels, and the portal check costs one service call per role.
    /// </summary>
    public JsonResult GetDefaultRoles()
    {
        var allAllowedRoles = this.ActiveUserRightsProvider.GetNavigationRights(false).AllUserRoleAndDomains.Select(r => r.Role).DistinctBy(r => r.Id).OrderBy(CalreVik.BLL.Core.Comparers.DefaultOrderer.DisplayOrderOrderer<CalreVik.BLL.Core.Entities.Security.Role>());
        var portalFeature = this.ApplicationFeatureService.GetByName("FunctionalityAccess_Portal");
        var roleSelectList = allAllowedRoles.Select(r => new Framework.UIComponentModel.RoleSelectListItem()
        {
            RoleId = r.Id.GetValueOrThrow(),
            RoleLabel = r.GetLabel(),
            HasPortalAccess = this.RoleRightFeatureService.GetByRoleAndApplicationFeature(r.Id, portalFeature.Id) != null,
        }).OrderBy(r => r.RoleLabel);
        return this.Json(roleSelectList.ToList());
    }

    /// <summary>
    /// Returns the start pages the user may open, sorted by label; the order from GetAllOrdered
    /// survives only among equal labels.
    /// </summary>
    public JsonResult GetStartPages()
    {
        var userExtendedInfo = this.NavigationContextManager.User;

        var allStartPages = this.StartPageService.GetAllOrdered();
        allStartPages = this.RemoveStartPagesWithNoAccess(allStartPages, userExtendedInfo);
        var startPageViewModel = allStartPages.Select(sp =>
        {
            var startPageViewModel = new Models.StartPages.StartPageViewModel();
            startPageViewModel.Load(sp);
            return startPageViewModel;
        });
        startPageViewModel = startPageViewModel.OrderBy(r => r.Label).ToList();
        return this.Json(startPageViewModel.ToList());
    }

    /// <summary>
    /// Applies one access filter per known start page key; pages with any other internal name are
    /// never removed.
    /// </summary>
    private IEnumerable<CalreVik.BLL.Core.Entities.StartPages.StartPage> RemoveStartPagesWithNoAccess(IEnumerable<CalreVik.BLL.Core.Entities.StartPages.StartPage> startPages, CalreVik.BLL.Core.Entities.Users.IUserExtendedInfos user)
    {
        startPages = this.CheckStartPageAccess("SearchPage", user, startPages);
        startPages = this.CheckStartPageAccess("PortalHomePage", user, startPages);
        startPages = this.CheckStartPageAccess("AdvancedModulePage", user, startPages);
        startPages = this.CheckStartPageAccess("DataMarketplacePage", user, startPages);
        return startPages;
    }

    /// <summary>
    /// Looks up the feature required for the page and, when the user lacks it, drops pages with
    /// that internal name. Where is deferred, so the chained filters run only when GetStartPages
    /// enumerates the result.
    /// </summary>
    private IEnumerable<CalreVik.BLL.Core.Entities.StartPages.StartPage> CheckStartPageAccess(string startPageKey, CalreVik.BLL.Core.Entities.Users.IUserExtendedInfos user, IEnumerable<CalreVik.BLL.Core.Entities.StartPages.StartPage> startPages)
    {
        string featureKeym = this.GetApplicationFeatureKeyRequiredForStartPage(startPageKey);
        bool hasAccessToStartPage = this.UserSecurityService.UserHasApplicationFeatureAccess(user, featureKeym, null);
        if (!hasAccessToStartPage)
        {
            startPages = startPages.Where(sp => sp.InternalName != startPageKey);
        }

        return startPages;
    }

    /// <summary>
    /// Maps each of the four start page keys to the application feature that grants it; any other
    /// key gives null.
    /// </summary>
    private string GetApplicationFeatureKeyRequiredForStartPage(string startPageKey)
    {
        string featureKeym = default(string);
        if (startPageKey == "AdvancedModulePage")
        {
            featureKeym = "FunctionalityAccess_AdvancedModule";
        }
        else if (startPageKey == "DataMarketplacePage")
        {
            featureKeym = "FunctionalityAccess_DataMarketplace";
        }
        else if (startPageKey == "PortalHomePage")
        {
            featureKeym = "FunctionalityAccess_DashboardAccess";
        }
        else if (startPageKey == "SearchPage")
        {
            featureKeym = "FunctionalityAccess_SimpleAccess";
        }

        return featureKeym;
    }

    /// <summary>
    /// Saves the chosen start page and, for the advanced module page, its numeric parameter, then
    /// updates the session start page. The advanced page without a parameter is refused with an
    /// error before anything is saved.
    /// </summary>
    [HttpPost]
    public IActionResult ChangeDefaultStartPage(CalreVik.Front.UI.Models.Shared.LoggedUserActionsViewModel model)
    {
        List<BLL.Notification.UserNotification> listUserNotification = new();

        var userNotification = default(BLL.Notification.UserNotification);
        try
        {
            // A missing start page id makes Value throw; the catch logs it and an empty list is
            // returned.
            var startPage = this.StartPageService.GetById(model.DefaultStartPageId.Value, false, false);
            if (startPage.InternalName == "AdvancedModulePage" && !model.DefaultStartPageParameter.HasValue)
            {
                string message = this.UITranslationProvider.GetLabel("UIUserProfile", "noParameterDefineNotification");
                userNotification = new BLL.Notification.UserNotification("error", message, null);
            }
            else
            {
                var settingUsageUserSettings = this.SettingUsageService.GetByName("UserSettings");
                var settingDefinitionStartPage = this.SettingDefinitionService.GetByKey("Usr_SelectedStartPage", settingUsageUserSettings);
                var serviceResult = this.UserSettingsServiceManagement.Save(startPage.Id.ToString(), settingDefinitionStartPage.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
                // The notification text always comes from this first save, even when the parameter
                // save below decides between success and error.
                string message = serviceResult.ResultEnum.GetDescription();
                if (serviceResult.ResultEnum == CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.Success
                    || serviceResult.ResultEnum == CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.Updated)
                {
                    var settingDefinitionStartPageParameter = this.SettingDefinitionService.GetByKey("Usr_SelectedStartPageParameter", settingUsageUserSettings);
                    // Only the advanced module page keeps a parameter; for every other page the
                    // stored parameter is deleted and cleared from the session.
                    if (startPage.InternalName == "AdvancedModulePage")
                    {
                        serviceResult = this.UserSettingsServiceManagement.Save(model.DefaultStartPageParameter.ToString(), settingDefinitionStartPageParameter.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
                    }
                    else
                    {
                        this.UserSettingsServiceManagement.Delete(settingDefinitionStartPageParameter.Id.GetValueOrThrow(), (long)this.NavigationContextManager.UserId);
                        this.NavigationContextManager.StartPageParameter = null;
                    }

                    // The session start page is updated once the page itself is saved, whether or
                    // not the parameter save before it succeeded.
                    this.NavigationContextManager.StartPageId = startPage.Id;

                    if (serviceResult.ResultEnum == CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.Success
                    || serviceResult.ResultEnum == CalreVik.BLL.Services.UserSettings.UserSettingServiceManagementResultEnum.Updated)
                    {
                        userNotification = new BLL.Notification.UserNotification("success", message, settingDefinitionStartPage.GetLabel());
                        // For a page without a parameter the nullable's ToString gives an empty
                        // string, which GetProfile skips before parsing.
                        this.NavigationContextManager.StartPageParameter = model.DefaultStartPageParameter.ToString();
                    }
                    else
                    {
                        userNotification = new BLL.Notification.UserNotification("error", message, settingDefinitionStartPage.GetLabel());
                    }
                }
                else
                {
                    userNotification = new BLL.Notification.UserNotification("error", message, settingDefinitionStartPage.GetLabel());
                }
            }

            listUserNotification.Add(userNotification);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Not possible change default start page for user ");
        }

        return new Microsoft.AspNetCore.Mvc.JsonResult(listUserNotification);
    }

    /// <summary>
    /// Returns, as select items sorted by label, the metadata types the user may read in the
    /// startup domain with the startup roles, limited to licensed categories.
    /// </summary>
    public JsonResult GetMetadataTypesForStartupDomainAndRoles()
    {
        var user = this.NavigationContextManager.User;
        CalreVik.BLL.Core.Entities.Users.UserSettings.UserSettingObject userSetting = user.UserSettings;
        var currentNavigationRightsCache = this.ActiveUserRightsProvider.GetNavigationRights(false);
        long startupDomainId;
        List<long> roleIds;
        // Stored startup settings are used only when both a domain and a non-empty role list
        // exist; otherwise both come from the default startup rights, so a stored domain is never
        // mixed with default roles.
        if (!userSetting.StartupDomain.HasValue || (userSetting.StartupRoles == null || !userSetting.StartupRoles.Any()))
        {
            var startupRights = this.UserSecurityService.GetDefaultStartupRightsForUser(user);
            startupDomainId = startupRights.Domain.Id.Value;
            roleIds = startupRights.RoleIds;
        }
        else
        {
            startupDomainId = userSetting.StartupDomain.Value;
            roleIds = userSetting.StartupRoles.ToList();
        }

        // Category ids allowed by licensing; types whose category is not in this list are dropped
        // below.
        List<long?> allowedMetadataCategoryIds = this.MetadataCategoryManagementService.GetAllForLicensing().Select(mc => mc.Id).ToList();

        // Keeps rights that allow reading, lie in the startup domain and belong to a startup role.
        // Example: domain 4 with roles [3, 7] keeps a read right for role 7 in domain 4 but not
        // one for role 7 in domain 5 or for role 2 in domain 4; a type may appear once per
        // matching role.
        var metadataTypesIdsWithCorrectRights = currentNavigationRightsCache
                .AllUserDomainRoleMetadataRights
                .Where(drmr => drmr.AllowRead
                && drmr.DomainId == startupDomainId
                && roleIds.Contains(drmr.RoleId.Value))
                .Select(drmr => drmr.MetadataTypeId.Value)
                .ToList();

        var metadataTypesNotDraft = this.MetadataTypeService.GetByIds(metadataTypesIdsWithCorrectRights).Where(m => allowedMetadataCategoryIds.Contains(m.MetadataCategoryId)).ToList();

        var metadataTypeList = metadataTypesNotDraft.Select(sp => new SelectListItem(sp.GetLabel(), sp.Id.ToString()));
        metadataTypeList = metadataTypeList.OrderBy(r => r.Text).ToList();
        return this.Json(metadataTypeList.ToList());
    }

    #endregion
}
