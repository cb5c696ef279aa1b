/*
 * Finds a user for a password reset and then replaces that user's password hash.
 * GetUserByLoginAndEmail validates its inputs and attaches the user only when it is found and
 * enabled. That User is then passed to ResetPassword, which checks the old password when a hash
 * exists, checks the confirmation, stores the new hash and saves with tracking data. Outcomes come
 * back as result codes, except the blank-argument checks in the lookup, which throw.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using CalreVik.Framework.Net.Tools;
using NLog;
using System;

namespace CalreVik.Front.BLL.Password
{
    public class UserPasswordResetService : IUserPasswordResetService
    {
        private readonly IUserService _userService;
        private readonly IUserPasswordHashService _passwordHashService;

        #region Logger
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        public UserPasswordResetService(IUserService userService, IUserPasswordHashService passwordHashService)
        {
            _userService = userService;
            _passwordHashService = passwordHashService;
        }

        public UserPasswordResetResult GetUserByLoginAndEmail(string login, string email)
        {
            // Blank or whitespace-only arguments throw, whereas a malformed email only returns
            // BadformedEmail.
            if (string.IsNullOrWhiteSpace(login))
                throw new ArgumentException("login must be filled", nameof(login));

            if (string.IsNullOrWhiteSpace(email))
                throw new ArgumentException("email must be filled", nameof(email));

            if (!EmailAddressTools.ValidEmailAddressByRegex(email))
                return new UserPasswordResetResult(PasswordResetResultEnum.BadformedEmail);

            var user = _userService.GetByLoginAndEmail(login, email);

            if (user == null)
            {
                return new UserPasswordResetResult(PasswordResetResultEnum.UserDosentExists);
            }

            // Disabled accounts are reported apart from missing ones, and only the Success result
            // carries the user for the reset step.
            if (user.AccountEnabled == false)
            {
                return new UserPasswordResetResult(PasswordResetResultEnum.AccountDisabled);
            }

            return new UserPasswordResetResult(PasswordResetResultEnum.Success, user);
        }

        public UserPasswordResetResult ResetPassword(IUserPasswordResetInfos passwordResetInfos, CalreVik.BLL.Core.Entities.Users.User userToResetPassword, long actingUserId)
        {
            try
            {

                // A user with no stored hash can set a password without giving an old one;
                // otherwise the hash of the given old password must equal the stored hash exactly.
                if (string.IsNullOrEmpty(userToResetPassword.PasswordHash) == false)
                {
                    if (_passwordHashService.ComputeHash(passwordResetInfos.OldPassword).Equals(userToResetPassword.PasswordHash) == false)
                    {
                        return new UserPasswordResetResult(PasswordResetResultEnum.WrongPassword);
                    }
                }

                // Password and confirmation must match exactly, case included; a null Password
                // throws here and ends up as PasswordUpdateError.
                if (passwordResetInfos.Password.Equals(passwordResetInfos.ConfirmPassword) == false)
                {
                    return new UserPasswordResetResult(PasswordResetResultEnum.InvalidConfirmation);
                }

                userToResetPassword.PasswordHash = _passwordHashService.ComputeHash(passwordResetInfos.Password);

                // Tracking properties are set with the acting user's id before the save, so the
                // change is attributed to that user.
                userToResetPassword.ManageTrackingProperties(actingUserId);
                _userService.Save(userToResetPassword);

                return new UserPasswordResetResult(PasswordResetResultEnum.PasswordUpdateSuccess);
            }
            catch (Exception e)
            {
                // Any exception, including one from a null user or null infos, is logged and
                // returned as PasswordUpdateError instead of propagating.
                Logger.Error(e);
                return new UserPasswordResetResult(PasswordResetResultEnum.PasswordUpdateError);
            }
        }
    }
}
