/*
 * Reads the request's authentication cookie and decrypts it into an authentication ticket, so the
 * user id and the persistence flag can be read outside the cookie authentication handler.
 * GetRawAuthenticationCookie fetches the raw value through the configured cookie manager,
 * ReadCookie unprotects that value, and the public methods build on these two. ExtractUserId and
 * IsPersistentAuthentication throw unless a cookie is present, so callers check
 * VerifyCookieExistence first. Every call reads the cookie afresh and nothing is cached between
 * calls.
 */
using System;
using System.Linq;
using CalreVik.Contracts.Constants.UI;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using NLog;

namespace CalreVik.Front.BLL.Authentication
{
    public class AuthenticationCookieHelper : IAuthenticationCookieHelper
    {
        readonly IHttpContextAccessor _httpContextAccessor;
        readonly IOptionsMonitor<CookieAuthenticationOptions> _cookieAuthenticationOptions;
        readonly static ILogger Logger = LogManager.GetCurrentClassLogger();

        public AuthenticationCookieHelper(IHttpContextAccessor httpContextAccessor, IOptionsMonitor<CookieAuthenticationOptions> cookieAuthenticationOptions)
        {
            _httpContextAccessor = httpContextAccessor;
            _cookieAuthenticationOptions = cookieAuthenticationOptions;
        }

        /// <summary>
        /// Returns null with a warning when the ticket can't be decrypted, has no NameIdentifier
        /// claim, or that claim is not a whole number; a claim value of "42" yields 42. More than
        /// one NameIdentifier claim makes SingleOrDefault throw instead of returning null.
        /// </summary>
        public long? ExtractUserId()
        {
            if (!VerifyCookieExistence()) throw new InvalidOperationException("No authentication ticket found. Call VerifyCookieExistence() before to attempt to access it");

            AuthenticationTicket ticket = ReadCookie();
            if (ticket == null)
            {
                Logger.Warn("Authentication cookie found, but it could not be read");
                return null;
            }

            var result = ticket.Principal.Claims.SingleOrDefault(c => c.Type == System.Security.Claims.ClaimTypes.NameIdentifier);
            if (result == null)
            {
                Logger.Warn($"Authentication cookie found, but no NameIdentifier claim found inside to retrieve UserId");
                return null;
            }

            if (!long.TryParse(result?.Value, out long userId))
            {
                Logger.Warn($"NameIdentifier claim found in authentication cookie, but it was empty or badformed");
                return null;
            }

            return userId;
        }

        AuthenticationTicket ReadCookie()
        {
            string cookieRawValue = GetRawAuthenticationCookie();
            if (cookieRawValue == null) return null;
            // The purpose strings rebuild the protector chain that the cookie handler uses for a
            // scheme named "Cookies". A cookie protected under another scheme name or key ring
            // does not unprotect, and the ticket comes back null.
            TicketDataFormat ticketDataFormat = new TicketDataFormat(_cookieAuthenticationOptions.CurrentValue.DataProtectionProvider.CreateProtector("Microsoft.AspNetCore.Authentication.Cookies.CookieAuthenticationMiddleware", "Cookies", "v2"));
            AuthenticationTicket ticket = ticketDataFormat.Unprotect(cookieRawValue);
            return ticket;
        }

        public bool VerifyCookieExistence()
        {
            return GetRawAuthenticationCookie() != null;
        }

        public bool IsPersistentAuthentication()
        {
            if (!VerifyCookieExistence()) throw new InvalidOperationException("No authentication ticket found. Call VerifyCookieExistence() before to attempt to access it");
            // A cookie that is present but cannot be read is treated as not persistent.
            AuthenticationTicket ticket = ReadCookie();
            if (ticket == null)
            {
                Logger.Warn("Authentication cookie found, but it could not be read");
                return false;
            }
            return ticket.Properties.IsPersistent;
        }

        string GetRawAuthenticationCookie()
        {
            string cookieValue = _cookieAuthenticationOptions.CurrentValue.CookieManager.GetRequestCookie(_httpContextAccessor.HttpContext, UICookiesConsts.AuthenticationCookie);

            // Empty or whitespace-only values count as no cookie, so VerifyCookieExistence returns
            // false for them.
            if (string.IsNullOrWhiteSpace(cookieValue))
            {
                return null;
            }

            return cookieValue;
        }

    }
}
