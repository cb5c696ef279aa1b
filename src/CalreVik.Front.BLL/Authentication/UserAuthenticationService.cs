/*
 * Looks up a user by login, id or email and runs the same account checks on each through
 * GetAccountErrors, while only the login path also verifies the password against the stored hash.
 * Every result carries the looked-up user, even on failure, and that user is null when none was
 * found.
 */
using System;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.Security.UserManagement.Password;

namespace CalreVik.Front.BLL.Authentication;

/// <summary>
/// <see cref="IUserAuthenticationService"/>
/// </summary>
public class UserAuthenticationService : IUserAuthenticationService
{
    private readonly IUserService _userService;
    private readonly IUserPasswordHashService _passwordHashService;
    private readonly IUserSecurityService _securityService;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="userService"></param>
    /// <param name="passwordHashService"></param>
    /// <param name="securityService"></param>
    public UserAuthenticationService(IUserService userService, IUserPasswordHashService passwordHashService, IUserSecurityService securityService)
    {
        _userService = userService;
        _passwordHashService = passwordHashService;
        _securityService = securityService;
    }

    /// <summary>
    /// <see cref="IUserAuthenticationService.GetByLoginAndPassword" />
    /// </summary>
    /// <param name="login"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public UserAuthenticationResult GetByLoginAndPassword(string login, string password)
    {
        // Blank or whitespace-only input throws instead of returning a result, so callers must
        // catch ArgumentException.
        if (string.IsNullOrWhiteSpace(login))
        {
            throw new ArgumentException("login must be filled");
        }
        if (string.IsNullOrWhiteSpace(password))
        {
            throw new ArgumentException("password must be filled");
        }

        User user = _userService.GetByLogin(login);
        // Account checks run before the password check, so a deleted or disabled account reports
        // its state even when the password is wrong. An unknown login yields WrongCredentials, the
        // same result as a bad password.
        AuthenticationResultEnum? accountError = GetAccountErrors(user);
        if (accountError != null)
        {
            return new UserAuthenticationResult(accountError.Value, user);
        }

        // User is non-null here, because GetAccountErrors returns null only for an existing user.
        if (!CheckPassword(password, user.PasswordHash))
        {
            return new UserAuthenticationResult(AuthenticationResultEnum.WrongCredentials, user);
        }

        return new UserAuthenticationResult(AuthenticationResultEnum.Success, user); ;
    }

    /// <summary>
    /// <see cref="IUserAuthenticationService.GetById"/>
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public UserAuthenticationResult GetById(long userId)
    {
        // Linked nodes are not loaded. There is no password check on this path, so the outcome
        // depends only on account state.
        User user = _userService.GetById(userId, loadedLinkedNodes: false, loadLinkedNodesRecursively: false);
        AuthenticationResultEnum? accountError = GetAccountErrors(user);
        if (accountError != null)
        {
            return new UserAuthenticationResult(accountError.Value, user);
        }

        return new UserAuthenticationResult(AuthenticationResultEnum.Success, user);
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure wins. For example, a user both deleted and
    /// disabled gets AccountDeleted. Null means every check passed.
    /// </summary>
    private AuthenticationResultEnum? GetAccountErrors(User user)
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

    private bool CheckPassword(string password, string userStoredPassword)
    {
        // Compares the plain password with the stored hash through the hash service.
        return _passwordHashService.VerifyHash(password, userStoredPassword);
    }

    public UserAuthenticationResult GetByEmail(string email)
    {
        if (string.IsNullOrWhiteSpace(email))
        {
            throw new ArgumentException("email must be return from AAD");
        }

        // As in GetById, no password is verified; only the account checks decide success.
        User user = _userService.GetByEmail(email);
        AuthenticationResultEnum? accountError = GetAccountErrors(user);
        if (accountError != null)
        {
            return new UserAuthenticationResult(accountError.Value, user);
        }

        return new UserAuthenticationResult(AuthenticationResultEnum.Success, user);
    }
}
