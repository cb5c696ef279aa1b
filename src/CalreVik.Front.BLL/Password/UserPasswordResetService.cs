/*
 * Checks whether a password reset may go ahead for a login and email pair, then changes a user's
 * password once the old password and the confirmation match. Outcomes come back as
 * UserPasswordResetResult values, not exceptions. The exception is blank arguments to the lookup,
 * which throw ArgumentException.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Net.Tools;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using CalreVik.Front.BLL.Security.UserManagement.ViewModels;
using NLog;
using System;

namespace CalreVik.Front.BLL.Password
{
    public class UserPasswordResetService : IUserPasswordResetService
    {
        private readonly IUserService _userService;
        private readonly IUserPasswordHashService _passwordHashService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public UserPasswordResetService(IUserService userService, IUserPasswordHashService passwordHashService)
        {
            _userService = userService;
            _passwordHashService = passwordHashService;
        }

        /// <summary>
        /// Checks run in order and the first failure wins: malformed email, no user for that login
        /// and email, then disabled account. Only Success carries the user.
        /// </summary>
        public UserPasswordResetResult GetUserByLoginAndEmail(string login, string email)
        {
            if (string.IsNullOrWhiteSpace(login))
                throw new ArgumentException("login must be filled", nameof(login));
            if (string.IsNullOrWhiteSpace(email))
                throw new ArgumentException("email must be filled", nameof(email));

            if (!EmailAddressTools.ValidEmailAddressByRegex(email))
                return new UserPasswordResetResult(PasswordResetResultEnum.BadformedEmail);

            var user = _userService.GetByLoginAndEmail(login, email);
            if (user == null)
                return new UserPasswordResetResult(PasswordResetResultEnum.UserDosentExists);

            if (!user.AccountEnabled) 
                return new UserPasswordResetResult(PasswordResetResultEnum.AccountDisabled);

            return new UserPasswordResetResult(PasswordResetResultEnum.Success, user);
        }

     
        public UserPasswordResetResult ResetPassword(IUserPasswordResetInfos passwordResetInfos, User userToResetPassword, long actingUserId)
        {
            try
            { 
                // The old password is checked only when the user already has a stored hash; with
                // none, any old password passes. Hashes are compared, so ComputeHash must give the
                // same output for the same input.
                if (!string.IsNullOrEmpty(userToResetPassword.PasswordHash) && !_passwordHashService.ComputeHash(passwordResetInfos.OldPassword).Equals(userToResetPassword.PasswordHash))
                {
                    return new UserPasswordResetResult(PasswordResetResultEnum.WrongPassword);
                }

                // String.Equals here is ordinal and case-sensitive. A null Password throws, and
                // the catch below reports it as PasswordUpdateError.
                if (!passwordResetInfos.Password.Equals(passwordResetInfos.ConfirmPassword))
                {
                    return new UserPasswordResetResult(PasswordResetResultEnum.InvalidConfirmation);
                }

                userToResetPassword.PasswordHash = _passwordHashService.ComputeHash(passwordResetInfos.Password);
                // The acting user id is applied to the entity before it is saved.
                userToResetPassword.ManageTrackingProperties(actingUserId);

                _userService.Save(userToResetPassword);
                return new UserPasswordResetResult(PasswordResetResultEnum.PasswordUpdateSuccess);
            }
            catch (Exception ex)
            {
                // Any failure, including one in Save, is logged and mapped to PasswordUpdateError
                // instead of propagating.
                Logger.Error(ex);
                return new UserPasswordResetResult(PasswordResetResultEnum.PasswordUpdateError);
            }
        }
    }
}
