/*
 * Validates, saves and updates user accounts, and keeps each account's roles, group memberships,
 * favorites, grid options and timezone in step with its account state. SaveUser checks the email,
 * the login, the password policy and login uniqueness in that order, and returns a result code at
 * the first failure. It then copies trimmed values onto a new or loaded User and applies the
 * requested state through MarkUpdateUsersAccount before saving. After the save it adds defaults
 * for a new user, or removes associations for a deleted one. UpdateUsersAccountState applies the
 * same state logic to a batch. The picture methods pass straight through to the picture update
 * service.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Security.Associations.UserInUserGroupManagement;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.UserSettings;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using HelpersStringTools = CalreVik.Framework.Helpers.StringTools;
using CalreVik.Framework.Net.Tools;
using NLog;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    public class UserManagementService : IUserManagementService
    {
        private readonly IUserService _userService;
        private readonly IUserRoleManagementService _userRoleManagementService;
        private readonly IUserInUserGroupManagementService _userInUserGroupManagementService;
        private readonly IUserPasswordHashService _passwordHashService;
        private readonly AccountCreationMailService _mailService;
        private readonly IUserPasswordPolicyService _passwordPolicyService;
        private readonly IUserPictureUpdateService _pictureUpdateService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IFavoriteManager _favoriteManager;
        private readonly IUserSettingsServiceManagement _userSettingsServiceManagement;
        private readonly IUserGridOptionManagementService _userGridOptionManagemnManagementService;

        public UserManagementService(IUserService userService, IUserRoleManagementService userRoleManagementService, IUserInUserGroupManagementService userInUserGroupManagementService, IUserPasswordHashService passwordHashService, AccountCreationMailService mailService, IUserPasswordPolicyService passwordPolicyService, IUserPictureUpdateService pictureUpdateService, INavigationContextManager navigationContextManager, IFavoriteManager favoriteManager, IUserSettingsServiceManagement userSettingsServiceManagement, IUserGridOptionManagementService userGridOptionManagementService)
        {
            _userService = userService;
            _userRoleManagementService = userRoleManagementService;
            _userInUserGroupManagementService = userInUserGroupManagementService;
            _passwordHashService = passwordHashService;
            _mailService = mailService;
            _passwordPolicyService = passwordPolicyService;
            _pictureUpdateService = pictureUpdateService;
            _navigationContextManager = navigationContextManager;
            _favoriteManager = favoriteManager;
            _userSettingsServiceManagement = userSettingsServiceManagement;
            _userGridOptionManagemnManagementService = userGridOptionManagementService;
        }

        /// <summary>
        /// Saves the whole user as passed, so any other changed fields are stored too. An exception
        /// is logged as a warning and returned as the ErrorUpdateLangage result instead of being
        /// rethrown.
        /// </summary>
        public UserOperationResult UpdateDefaultLanguage(User user)
        {
            try
            {
                _userService.Save(user);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Not possible update default language for user " + user.FirstName);
                return new UserOperationResult(RegistrationResultEnum.ErrorUpdateLangage, user);
            }

            return new UserOperationResult(RegistrationResultEnum.SuccessUpdateLanguage, user);
        }

        /// <summary>
        /// A registration without an Id is treated as a new user. Every validation failure returns
        /// a result code rather than throwing, and nothing is written until all the checks have
        /// passed.
        /// </summary>
        public UserOperationResult SaveUser(IUserRegistrationInfos registrationInfos, UserOperationParameters registrationParameters)
        {
            var isNewUser = !registrationInfos.Id.HasValue;

            if (!EmailAddressTools.ValidEmailAddressByRegex(registrationInfos.Email))
            {
                return new UserOperationResult(RegistrationResultEnum.BadformedEmail);
            }

            // A login is rejected if it contains whitespace, is empty, or is neither a regex-valid
            // email nor a valid AD user name. For example, a login such as "j doe" fails on the
            // first test, whatever the other checks would say.
            if (HelpersStringTools.HaveSpaceCharacter(registrationInfos.Login)
                || registrationInfos.Login.Length < 1
                || (!EmailAddressTools.ValidEmailAddressByRegex(registrationInfos.Login)
                    && !HelpersStringTools.ValidADUserName(registrationInfos.Login)))
            {
                return new UserOperationResult(RegistrationResultEnum.InvalidLoginMustBeEmailOrADUserName);
            }

            // New users always go through the password policy, even with a blank password.
            // Existing users are checked only when a new password is typed, and a blank password
            // on update keeps the stored hash (see the hash step below).
            if (isNewUser || !string.IsNullOrWhiteSpace(registrationInfos.ClearPassword))
            {
                var policyValidationResult = _passwordPolicyService.ValidatePolicy(registrationInfos.ClearPassword);
                if (!policyValidationResult)
                {
                    return new UserOperationResult(RegistrationResultEnum.PasswordDoesNotMeetSecurityRules);
                }
            }

            //check that login do not exists in our db 
            var existingUser = _userService.GetByLogin(registrationInfos.Login);
            // The record being edited is excluded, so an update that keeps its own login finds
            // itself and goes on. The other account is returned so the caller can show who already
            // holds the login.
            if (existingUser != null && existingUser.Id != registrationInfos.Id)
            {
                return new UserOperationResult(RegistrationResultEnum.LoginAlreadyExists)
                {
                    ConflictingUser = existingUser,
                };
            }

            User userToSave;
            if (isNewUser)
            {
                userToSave = new User();
            }
            else
            {
                // Id is known to have a value here because isNewUser is false. The stored record
                // is loaded, so fields not copied below keep their saved values.
                userToSave = _userService.GetById(registrationInfos.Id.GetValueOrThrow("Invalid state : user.Id to update not supplied"));

                //Cannot afford changing the Admin login to another one
                if (userToSave.Login == "Admin")
                {
                    // The requested login is overwritten with the stored "Admin" value, so the
                    // copy below writes it back unchanged. The uniqueness check above already ran
                    // against the requested login, so a clash with another account is still
                    // reported.
                    registrationInfos.Login = userToSave.Login;
                }
            }
            userToSave.Login = registrationInfos.Login.SafeTrim();
            userToSave.Email = registrationInfos.Email.SafeTrim();
            userToSave.LastName = registrationInfos.LastName.SafeTrim();
            userToSave.FirstName = registrationInfos.FirstName.SafeTrim();
            userToSave.DefaultLanguageId = registrationInfos.DefaultLanguageId;

            if (!string.IsNullOrWhiteSpace(registrationInfos.ClearPassword))
            {
                userToSave.PasswordHash = _passwordHashService.ComputeHash(registrationInfos.ClearPassword);
            }

            // The state flags and tracking data must be set before Save so that they are stored by
            // that same save.
            MarkUpdateUsersAccount(new List<User> { userToSave }, registrationParameters);

            _userService.Save(userToSave);

            if (isNewUser)
            {
                // This relies on Save having assigned the Id; GetValueOrThrow fails otherwise. A
                // failure to add the default role propagates, whereas a failure to store the
                // timezone below is only logged and the user stays created.
                _userRoleManagementService.AddDefaultUserRoleForUser(userToSave.Id.GetValueOrThrow("Invalid user Id supplied for adding the default UserRole"));
                try
                {
                    _userSettingsServiceManagement.SaveUtcTimezone(userToSave.Id.GetValueOrThrow("Invalid user Id supplied for adding the default timezone"));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error while register the default user timezone. UserId : " + userToSave.Id);
                }
            }

            // Memberships, roles and favorites are removed only after the deleted state has been
            // saved. A new user never reaches this cleanup.
            if (!isNewUser && registrationParameters.AccountState == AccountStatesEnum.Deleted)
            {
                _userInUserGroupManagementService.RemoveUserFromUserGroups(userToSave.Id.GetValueOrThrow());
                _userRoleManagementService.DeleteUserRolesForUser(userToSave.Id.GetValueOrThrow());
                _favoriteManager.DeleteUserFavorites(userToSave.Id.GetValueOrThrow("Impossible to delete metadata subscription for user with null ID."));
            }

            // Any failure while getting the template, building the email or sending it becomes a
            // TechnicalException with the mail-server configuration code. By this point the user
            // and its default role are already saved, so the exception is thrown after those
            // writes.
            try
            {
                //Send email with login and password
                if (isNewUser
                    && registrationParameters.SendWelcomeEmail)
                {
                    var templateKey = _mailService.GetTemplateKey(registrationParameters.OperationDoneBy);

                    var body = _mailService.CreateEmail(registrationInfos, templateKey);
                    _mailService.SendEmail(registrationInfos, body);
                }
            }
            catch (Exception ex)
            {
                throw new Framework.Exceptions.Technical.TechnicalException(Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.ErrorConfigurationMailServer, "Error while sending welcome email to user " + registrationInfos.Email, ex);
            }

            // Writes the generated Id back to the caller's registration object. An update reports
            // UpdateUserAccountStateSuccess even when the state did not change.
            registrationInfos.Id = userToSave.Id;
            return new UserOperationResult(isNewUser ? RegistrationResultEnum.InsertUserSuccess : RegistrationResultEnum.UpdateUserAccountStateSuccess, userToSave);
        }

        /// <summary>
        /// Enabled and AwaitingValidation restore a deleted user, refresh tracking and set
        /// AccountEnabled to true only for Enabled. Deleted acts only on users not already deleted.
        /// Any other state just refreshes tracking. With ActingUser null the acting id is null, but
        /// an ActingUser whose Id is null makes .Value throw.
        /// </summary>
        private void MarkUpdateUsersAccount(IEnumerable<User> users, UserOperationParameters registrationParameters)
        {
            foreach (var user in users)
            {
                if (registrationParameters.AccountState == AccountStatesEnum.Enabled
                    || registrationParameters.AccountState == AccountStatesEnum.AwaitingValidation)
                {
                    UndeleteUser(user, registrationParameters.ActingUser?.Id!.Value);
                    user.ManageTrackingProperties(registrationParameters.ActingUser?.Id!.Value);
                    user.AccountEnabled = registrationParameters.AccountState == AccountStatesEnum.Enabled;
                }
                else if (registrationParameters.AccountState == AccountStatesEnum.Deleted)
                {
                    // Users that are already deleted are skipped, so repeating a deletion does not
                    // redo the grid-option cleanup or overwrite the deletion tracking.
                    if (!user.IsDeleted)
                    {
                        _userGridOptionManagemnManagementService.DeleteByUserId(user.Id!.Value); //To set before setting user accountEnable == false, because we need the user to be active to erase GridOption

                        user.AccountEnabled = false;
                        user.MarkForDeletion(registrationParameters.ActingUser?.Id);
                    }
                }
                else
                {
                    user.ManageTrackingProperties(registrationParameters.ActingUser?.Id);
                }
            }
        }

        /// <summary>
        /// "Undelete" user associated records
        /// </summary>
        /// <param name="user"></param>
        private void UndeleteUser(User user, long? actingUserId)
        {
            // Deletion removes a user's roles (see SaveUser and UpdateUsersAccountState), so
            // restoring a deleted user adds the default role back. A user that is not deleted is
            // left untouched.
            if (user.IsDeleted)
            {
                user.Undelete(actingUserId);

                _userRoleManagementService.AddDefaultUserRoleForUser(user.Id.GetValueOrThrow("Invalid user Id supplied for adding the default UserRole"));
            }
        }

        /// <summary>
        /// The Admin and own-account guards run only for deletion. If any one user in the batch
        /// fails them, the whole batch is rejected before anything is marked or saved.
        /// </summary>
        public UserOperationResult UpdateUsersAccountState(IList<User> users, UserOperationParameters registrationParameters)
        {
            if (registrationParameters.AccountState == AccountStatesEnum.Deleted)
            {
                if (users.Any(u => u.Login == "Admin"))
                {
                    return new UserOperationResult(RegistrationResultEnum.DeleteAdminAccountError);
                }

                // The current user is taken from the navigation context, which stops users from
                // deleting their own account in a batch.
                if (users.Any(u => u.Id == _navigationContextManager.UserId))
                {
                    return new UserOperationResult(RegistrationResultEnum.DeleteOwnAccountError);
                }
            }

            MarkUpdateUsersAccount(users, registrationParameters);

            // All users are saved in one call after marking. The association cleanup below needs
            // each user to have an Id, or GetValueOrThrow fails.
            _userService.SaveList(users);

            if (registrationParameters.AccountState == AccountStatesEnum.Deleted)
            {
                _userInUserGroupManagementService.RemoveUsersFromUserGroups(users.Select(u => u.Id.GetValueOrThrow()).ToList());
                _userRoleManagementService.DeleteUserRolesForUsers(users.Select(u => u.Id.GetValueOrThrow()).ToList());
                _favoriteManager.DeleteUsersFavorites(users.Select(u => u.Id.GetValueOrThrow()).ToList());
            }

            return new UserOperationResult(RegistrationResultEnum.UpdateUserAccountStateSuccess);
        }

        public Enums.PictureUpdateResult UpdateUserPicture(IUserInfos userInfos, Framework.FileSystem.Types.IMemoryFile picture, long actingUserId)
        {
            return _pictureUpdateService.UpdateUserPicture(userInfos, picture, actingUserId);
        }

        public void DeleteUserPictures(IUserInfos userInfos)
        {
            _pictureUpdateService.DeleteUserPictures(userInfos);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
