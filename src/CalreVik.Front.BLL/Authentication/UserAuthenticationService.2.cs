/*
 * Resolves a user by login and password, by id or by email, and grades the outcome as one
 * AuthenticationResultEnum value. All three lookups pass the user through GetAccountErrors. Only
 * the login path also verifies the password hash, and only after the account checks pass. The user
 * found is returned with every result, including failures, and is null when no user matched.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using CalreVik.BLL.Services.Security;
using System;

namespace CalreVik.Front.BLL.Authentication
{
    public class UserAuthenticationResult
    {
        public UserAuthenticationResult(AuthenticationResultEnum result, User user = null)
        {
            Result = result;
            User = user;
        }

        public User User { get; }
        public AuthenticationResultEnum Result { get; }
    }

    public class UserAuthenticationService : IUserAuthenticationService
    {
        readonly IUserService _userService;
        readonly IUserPasswordHashService _passwordHashService;
        readonly IUserSecurityService _securityService;

        public UserAuthenticationService(IUserService userService, IUserPasswordHashService passwordHashService, IUserSecurityService securityService)
        {
            _userService = userService;
            _passwordHashService = passwordHashService;
            _securityService = securityService;
        }

        /// <summary>
        /// A blank login or password throws ArgumentException before any lookup. Because the
        /// account checks run first, a deleted account with a wrong password reports
        /// AccountDeleted, not WrongCredentials.
        /// </summary>
        public UserAuthenticationResult GetByLoginAndPassword(string login, string password)
        {
            if (string.IsNullOrWhiteSpace(login)) throw new ArgumentException("login must be filled");
            if (string.IsNullOrWhiteSpace(password)) throw new ArgumentException("password must be filled");

            User user = _userService.GetByLogin(login);
            var accountError = GetAccountErrors(user);
            if (accountError != null)
            {
                return new UserAuthenticationResult(accountError.Value, user);
            }

            if (!CheckPassword(password, user.PasswordHash)) 
            {
                return new UserAuthenticationResult(AuthenticationResultEnum.WrongCredentials, user);
            }
    
            return new UserAuthenticationResult(AuthenticationResultEnum.Success, user);
        }

        /// <summary>
        /// Takes no credentials, so success rests only on the account checks for the stored user.
        /// </summary>
        public UserAuthenticationResult GetById(long userId)
        {
            User user = _userService.GetById(userId, false, false);
            var accountError = GetAccountErrors(user);
            if (accountError != null)
            {
                return new UserAuthenticationResult(accountError.Value, user);
            }

            return new UserAuthenticationResult(AuthenticationResultEnum.Success, user);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: missing user, deleted, disabled,
        /// then no rights. A user who is both deleted and disabled reports AccountDeleted. A
        /// missing user reports WrongCredentials, the same code as a bad password. Null means the
        /// account passed every check.
        /// </summary>
        AuthenticationResultEnum? GetAccountErrors(User user)
        {
            if (user == null) 
            { 
                return AuthenticationResultEnum.WrongCredentials;
            }

            if (user.IsDeleted)
            {
                return AuthenticationResultEnum.AccountDeleted;
            }

            if (!user.AccountEnabled) 
            {
                return AuthenticationResultEnum.AccountDisabled;
            }

            if (!_securityService.UserHaveSomeRights(user))
            {
                return AuthenticationResultEnum.NoRights;
            }

            return null;
        }

        bool CheckPassword(string password, string userStoredPassword)
        {
            return _passwordHashService.VerifyHash(password, userStoredPassword);
        }

        public UserAuthenticationResult GetByEmail(string email)
        {
            // A blank email throws ArgumentException. As with GetById, no password is verified on
            // this path.
            if (string.IsNullOrWhiteSpace(email)) throw new ArgumentException("email must be return from AAD");

            User user = _userService.GetByEmail(email);
            var accountError = GetAccountErrors(user);
            if (accountError != null)
            {
                return new UserAuthenticationResult(accountError.Value, user);
            }

            return new UserAuthenticationResult(AuthenticationResultEnum.Success, user);

        }
    }
}
