/*
 * Creates and edits user accounts and changes their account state, keeping the user record in step
 * with roles, group memberships, metadata subscriptions, settings, grid options and welcome
 * emails. SaveUser checks the email, the login, the password policy and login uniqueness, then
 * copies trimmed fields onto a new or loaded User. It applies the requested account state through
 * MarkUpdateUsersAccount before saving, then adds defaults for a new user or strips the
 * associations of a deleted one. UpdateUsersAccountState applies the same state marking to a
 * batch, and the picture methods are handed to the picture update service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.Security.Associations.UserInUserGroupManagement;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.BLL.Services.UserGridOptions;
using CalreVik.BLL.Services.UserSettings;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net.Tools;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.FileSystem.Types;
using NLog;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    public class UserManagementService : IUserManagementService
    {
        /// <summary>
        /// One logger shared by all instances; it records the failures that are reported without
        /// failing the operation: a language save and the default timezone.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserService _userService;
        private readonly IUserRoleManagementService _userRoleManagementService;
        private readonly IUserInUserGroupManagementService _userInUserGroupManagementService;
        private readonly IUserPasswordHashService _passwordHashService;
        private readonly IAccountCreationMailServiceFactory _mailServiceFactory;
        private readonly IUserPasswordPolicyService _passwordPolicyService;
        private readonly IUserPictureUpdateService _pictureUpdateService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly ISubscriptionManager _subscriptionManager;
        private readonly IUserSettingsServiceManagement _userSettingsServiceManagement;
        /// <summary>
        /// Used only when a user is being marked deleted, to drop that user's stored grid options.
        /// </summary>
        private readonly IUserGridOptionManagementService _userGridOptionManagemnManagementService;

        public UserManagementService(
            IUserService userService,
            IUserRoleManagementService userRoleManagementService,
            IUserInUserGroupManagementService userInUserGroupManagementService,
            IUserPasswordHashService passwordHashService,
            IAccountCreationMailServiceFactory mailServiceFactory,
            IUserPasswordPolicyService passwordPolicyService,
            IUserPictureUpdateService pictureUpdateService,
            INavigationContextManager navigationContextManager,
            ISubscriptionManager subscriptionManager,
            IUserSettingsServiceManagement userSettingsServiceManagement
            , IUserGridOptionManagementService userGridOptionManagementService
            )
        {
            _userService = userService;
            _userRoleManagementService = userRoleManagementService;
            _userInUserGroupManagementService = userInUserGroupManagementService;
            _passwordHashService = passwordHashService;
            _mailServiceFactory = mailServiceFactory;
            _passwordPolicyService = passwordPolicyService;
            _pictureUpdateService = pictureUpdateService;
            _navigationContextManager = navigationContextManager;
            _subscriptionManager = subscriptionManager;
            _userSettingsServiceManagement = userSettingsServiceManagement;
            _userGridOptionManagemnManagementService = userGridOptionManagementService;
        }

        /// <summary>
        /// Saves the whole user object as supplied. Any exception from Save is logged as a warning
        /// and turned into an error result instead of propagating; the same user is returned in
        /// both the error and the success result.
        /// </summary>
        public UserOperationResult UpdateDefaultLanguage( User user )
        {
            try
            {
                _userService.Save( user );
            }
            catch ( Exception e )
            {
                Logger.Warn( e , "Not possible update default language for user "+ user.FirstName );
                return new UserOperationResult( RegistrationResultEnum.ErrorUpdateLangage , user );
            }

            return new UserOperationResult( RegistrationResultEnum.SuccessUpdateLanguage , user );
        }
        public UserOperationResult SaveUser( IUserRegistrationInfos registrationInfos , UserOperationParameters registrationParameters )
        {
            // A null Id means a new account is being created; any other Id means an existing user
            // is loaded and edited.
            var isNewAccount = registrationInfos.Id == null;

            //Special check on email format
            if( !EmailAddressTools.ValidEmailAddressByRegex( registrationInfos.Email ) )
                return new UserOperationResult( RegistrationResultEnum.BadformedEmail );

            //Check AD or email login
            if( registrationInfos.Login.HaveSpaceCharacter() || (registrationInfos.Login.Length < 1) || 
                (!registrationInfos.Login.ValidEmailAddressByRegex() && !registrationInfos.Login.ValidADUserName() ) )
                return new UserOperationResult( RegistrationResultEnum.InvalidLoginMustBeEmailOrADUserName );

            // The policy always applies to new accounts, but only applies to edits that supply a
            // non-blank password. For example, an edit with ClearPassword "  " skips the policy
            // here and also keeps the stored hash further down.
            if( isNewAccount || !string.IsNullOrWhiteSpace( registrationInfos.ClearPassword ) )
            {
                if( !_passwordPolicyService.ValidatePolicy( registrationInfos.ClearPassword ) )
                    return new UserOperationResult( RegistrationResultEnum.PasswordDoesNotMeetSecurityRules );
            }

            // A user found by this login is a conflict only if its Id differs from the edited one,
            // so re-saving a user with its own login passes. On creation the Id is null, so any
            // match conflicts, and the conflicting user is returned to the caller.
            var conflictingUser = _userService.GetByLogin( registrationInfos.Login );

            if( conflictingUser != null && conflictingUser.Id != registrationInfos.Id )
                return new UserOperationResult( RegistrationResultEnum.LoginAlreadyExists ) { ConflictingUser = conflictingUser };

            // GetValueOrThrow throws with the given message if the Id has no value.
            var editedUser = isNewAccount ?
                                    new User() :
                                    _userService.GetById( registrationInfos.Id.GetValueOrThrow( "Invalid state : user.Id to update not supplied" ) );

            // The comparison uses the stored login, exact and case-sensitive. When it is "Admin",
            // the incoming login is replaced so that account keeps that login.
            if(editedUser.Login == "Admin")
            {
                registrationInfos.Login = editedUser.Login;
            }

            // Values are stored trimmed, while the email and login checks above ran on the
            // untrimmed input.
            editedUser.Login = registrationInfos.Login.SafeTrim();
            editedUser.Email = registrationInfos.Email.SafeTrim();
            editedUser.LastName = registrationInfos.LastName.SafeTrim();
            editedUser.FirstName = registrationInfos.FirstName.SafeTrim();
            editedUser.DefaultLanguageId = registrationInfos.DefaultLanguageId;

            // A new hash is computed only for a non-blank password; otherwise the existing
            // PasswordHash is left as it is.
            if( !string.IsNullOrWhiteSpace( registrationInfos.ClearPassword ) )
                editedUser.PasswordHash = _passwordHashService.ComputeHash( registrationInfos.ClearPassword );

            // Must run before Save so that the enabled flag, deletion mark and tracking changes it
            // sets are written by that same save.
            MarkUpdateUsersAccount( new[] { editedUser } , registrationParameters );

            // For a new user, the Id read by the calls below is only expected after this save.
            _userService.Save( editedUser );

            if( isNewAccount )
            {
                // The default role is added after the save because it needs the new user's Id; an
                // exception here propagates to the caller.
                _userRoleManagementService.AddDefaultUserRoleForUser( editedUser.Id.GetValueOrThrow( "Invalid user Id supplied for adding the default UserRole" ) );

                // A failure to store the UTC timezone is only logged, so the new account is still
                // reported as created.
                try
                {
                    _userSettingsServiceManagement.SaveUtcTimezone( editedUser.Id.GetValueOrThrow( "Invalid user Id supplied for adding the default timezone" ) );
                }
                catch( Exception e )
                {
                    Logger.Error( e , "Error while register the default user timezone. UserId : " + editedUser.Id );
                }
            }

            //On deleting account, delete every user assocations
            if ( !isNewAccount && registrationParameters.AccountState == AccountStatesEnum.Deleted )
            {
                // Runs only for existing users; a new account saved with the Deleted state skips
                // this cleanup. The user row was already saved, so a failure here leaves it marked
                // deleted with its associations still in place.
                _userInUserGroupManagementService.RemoveUserFromUserGroups( editedUser.Id.GetValueOrThrow());

                _userRoleManagementService.DeleteUserRolesForUser( editedUser.Id.GetValueOrThrow() );

                _subscriptionManager.DeleteUserSubscriptions( editedUser.Id.GetValueOrThrow( "Impossible to delete metadata subscription for user with null ID." ) );
            }

            try
            {
                // The welcome email goes only to new accounts and only when requested, through the
                // mail service picked by OperationDoneBy. Any exception is wrapped as
                // CannotSendEmail, but the account has already been saved by then.
                if( isNewAccount && registrationParameters.SendWelcomeEmail )
                {
                    var mailService = _mailServiceFactory.GetService( registrationParameters.OperationDoneBy );

                    mailService.CreateEmail( registrationInfos );
                    mailService.SendEmail();
                }
            }
            catch( Exception e )
            {
                throw new TechnicalException( Framework.Exceptions.Technical.TechnicalExceptionCodesEnum.CannotSendEmail , "Error while sending welcome email to user "+ registrationInfos.Email , e );
            }

            // Copies the Id back so the caller's registration data refers to the saved user. The
            // result code is InsertUserSuccess for a new account and UpdateUserAccountStateSuccess
            // for any edit.
            registrationInfos.Id = editedUser.Id;
            return new UserOperationResult( isNewAccount ? RegistrationResultEnum.InsertUserSuccess : RegistrationResultEnum.UpdateUserAccountStateSuccess , editedUser );
        }

        /// <summary>
        /// Changes the users in memory for the caller to save. The grid option deletion and the
        /// default role added by UndeleteUser take effect at once through their services. Example:
        /// AwaitingValidation on a deleted user undeletes it, re-adds the default role, refreshes
        /// tracking and leaves AccountEnabled false.
        /// </summary>
        private void MarkUpdateUsersAccount( IEnumerable<User> users , UserOperationParameters registrationParameters )
        {
            foreach( var user in users )
            {
                if( registrationParameters.AccountState == AccountStatesEnum.Enabled ||
                    registrationParameters.AccountState == AccountStatesEnum.AwaitingValidation )
                {
                    UndeleteUser( user , registrationParameters.ActingUser?.Id.Value );
                    user.ManageTrackingProperties(registrationParameters.ActingUser?.Id.Value);
                    user.AccountEnabled = registrationParameters.AccountState == AccountStatesEnum.Enabled;
                }
                else if( registrationParameters.AccountState == AccountStatesEnum.Deleted )
                {
                    // Users that are already deleted are left untouched, so deleting them again
                    // neither clears grid options nor changes their deletion tracking.
                    if(!user.IsDeleted)
                    {
                        _userGridOptionManagemnManagementService.DeleteByUserId(user.Id.Value);
                        user.AccountEnabled = false;
                        user.MarkForDeletion(registrationParameters.ActingUser?.Id);                       
                    }
                }
                else
                {
                    // Any state other than Enabled, AwaitingValidation or Deleted only refreshes
                    // the tracking properties.
                    user.ManageTrackingProperties(registrationParameters.ActingUser?.Id);
                }
            }
        }

        /// <summary>
        /// Acts only on deleted users. Because deletion removes a user's roles, restoring the
        /// account also adds the default role back, right away and before the user itself is saved.
        /// </summary>
        private void UndeleteUser( User user , long? actingUserId )
        {
            if( user.IsDeleted )
            {
                user.Undelete( actingUserId );
                _userRoleManagementService.AddDefaultUserRoleForUser( user.Id.GetValueOrThrow( "Invalid user Id supplied for adding the default UserRole" ) );
            }
        }

        /// <summary>
        /// Checks the delete guards before anything is changed, so a single Admin login or the
        /// current user's Id in the list rejects the whole batch. Otherwise all users are marked
        /// and saved together, and for a deletion the associations of every listed user are
        /// removed, including users that were already deleted.
        /// </summary>
        public UserOperationResult UpdateUsersAccountState( IList<User> users , UserOperationParameters registrationParameters )
        {
            if( registrationParameters.AccountState == AccountStatesEnum.Deleted )
            {
                if( users.Any( u => u.Login == "Admin" ) )
                    return new UserOperationResult( RegistrationResultEnum.DeleteAdminAccountError );

                // Compares each Id with the navigation context's user Id, which stops users from
                // deleting their own account.
                if( users.Any( u => u.Id == _navigationContextManager.UserId ) )
                    return new UserOperationResult( RegistrationResultEnum.DeleteOwnAccountError );
            }

            MarkUpdateUsersAccount( users , registrationParameters );
            _userService.SaveList( users );

            if( registrationParameters.AccountState == AccountStatesEnum.Deleted )
            {
                // Each of the three calls builds its own Id list, and GetValueOrThrow throws if
                // any user in the list has no Id.
                _userInUserGroupManagementService.RemoveUsersFromUserGroups( users.Select( u => u.Id.GetValueOrThrow() ).ToList() );
                _userRoleManagementService.DeleteUserRolesForUsers( users.Select( u => u.Id.GetValueOrThrow() ).ToList() );
                _subscriptionManager.DeleteUsersSubscriptions( users.Select( u => u.Id.GetValueOrThrow() ).ToList() );
            }

            // Unlike SaveUser, this result carries no user.
            return new UserOperationResult( RegistrationResultEnum.UpdateUserAccountStateSuccess );
        }

        public PictureUpdateResult UpdateUserPicture( IUserInfos userInfos , IMemoryFile picture , long actingUserId )
        {
            return _pictureUpdateService.UpdateUserPicture( userInfos , picture , actingUserId );
        }

        public void DeleteUserPictures( IUserInfos userInfos )
        {
            _pictureUpdateService.DeleteUserPictures( userInfos );
        }

    }
}
