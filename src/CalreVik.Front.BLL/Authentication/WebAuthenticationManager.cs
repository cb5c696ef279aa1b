/*
 * Signs users in and out through ASP.NET Core cookie authentication and keeps the navigation
 * context in step. LogUser builds a claims principal from the user and clears the navigation
 * context, then signs in. After that, the user context manager rebuilds the context and the last
 * connection time is recorded. SignOut clears the context and signs out. LogUser,
 * GetCurrentlyLoggedUser and SignOut first check for an HttpContext and throw a TechnicalException
 * when none is available.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using NLog;
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;

namespace CalreVik.Front.BLL.Authentication
{
    [SuppressMessage("Blocker Code Smell", "S2933:Fields that are only assigned in the constructor should be \"readonly\"", Justification = "<En attente>")]
    public class WebAuthenticationManager : IAuthenticationManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IUserService _userService;
        private readonly IUserContextManager _userContextManager;

        public WebAuthenticationManager(IHttpContextAccessor httpContextAccessor,
            INavigationContextManager navigationContextManager, IUserService userService, IUserContextManager userContextManager)
        {
            _httpContextAccessor = httpContextAccessor;
            _navigationContextManager = navigationContextManager;
            _userService = userService;
            _userContextManager = userContextManager;
        }

        /// <summary>
        /// The HttpContext check runs before the null test, so a null user still throws when no
        /// context exists. Otherwise a null user returns false with no side effects.
        /// </summary>
        public bool LogUser(User user, bool persistent = false)
        {
            EnsureContextAvailability();

            if (user != null)
            {
                var claimsPrincipal = CreateUser(user);
                // Clearing happens before InitializeContextForUser, so no values from an earlier
                // session survive into the new one.
                _navigationContextManager.ClearAll();

                var authProperties = new AuthenticationProperties();
                if (persistent)
                {
                    // A persistent cookie expires 14 days after sign-in. Without persistent, the
                    // properties keep their defaults.
                    authProperties.ExpiresUtc = DateTimeOffset.UtcNow.AddDays(14);
                    authProperties.IsPersistent = true;
                }
                _httpContextAccessor.HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, claimsPrincipal, authProperties);

                _userContextManager.InitializeContextForUser(user);

                _userService.UpdateLastConnectionTime(user);
                return true;
            }
            return false;
        }

        private ClaimsPrincipal CreateUser(User user)
        {
            var claimsIdentity = new ClaimsIdentity(GetUserClaims(user), CookieAuthenticationDefaults.AuthenticationScheme);

            return new ClaimsPrincipal(claimsIdentity);
        }

        private IEnumerable<Claim> GetUserClaims(User user)
        {
            // NameIdentifier carries the user id as text, and GetCurrentlyLoggedUserId reads it
            // back. user.Id must be set. GivenName and the custom "Login" claim both hold the
            // login.
            var claims = new List<Claim>
            {
                new Claim(ClaimTypes.Email, user.Email),
                new Claim(ClaimTypes.Name, UserHelper.GetFullName(user, false)),
                new Claim(ClaimTypes.GivenName, user.Login),
                new Claim(ClaimTypes.NameIdentifier, user.Id!.Value.ToString()),
                new Claim("Login", user.Login)
            };

            return claims;
        }

        public IUserInfos GetCurrentlyLoggedUser()
        {
            EnsureContextAvailability();

            // Returns the user stored in the navigation context, not one rebuilt from the cookie
            // claims.
            return _navigationContextManager.User;
        }

        public long? GetCurrentlyLoggedUserId()
        {
            // Reads the id from the cookie claims and skips the availability check. No claim gives
            // null, and a non-numeric value makes long.Parse throw.
            var socketIdentifier = _httpContextAccessor.HttpContext.User?.Claims?.FirstOrDefault(c => c.Type == ClaimTypes.NameIdentifier)?.Value;

            return socketIdentifier != null ? long.Parse(socketIdentifier) : null;
        }

        public void SignOut()
        {
            EnsureContextAvailability();

            _navigationContextManager.ClearAll();
            _httpContextAccessor.HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        }

        private void EnsureContextAvailability()
        {
            if (!CheckContextAvailability())
            {
                throw new TechnicalException("Unable to access HttpContext");
            }
        }

        private bool CheckContextAvailability()
        {
            // The null-conditional access also treats a missing accessor as unavailable.
            return _httpContextAccessor?.HttpContext != null;
        }
    }
}
