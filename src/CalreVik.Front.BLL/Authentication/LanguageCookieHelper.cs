/*
 * Writes the ASP.NET Core culture cookie for a chosen language, which CookieRequestCultureProvider
 * reads on later requests to set the request culture.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using NLog;
using System;

namespace CalreVik.Front.BLL.Authentication
{
    public class LanguageCookieHelper : ILanguageCookieHelper
    {
        readonly IHttpContextAccessor _httpContextAccessor;
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public LanguageCookieHelper(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public void SetLanguage(ILanguage language)
        {
            // The same ISO name sets both the culture and the UI culture, and the cookie expires
            // one year from now, UTC.
            _httpContextAccessor.HttpContext.Response.Cookies.Append(
               CookieRequestCultureProvider.DefaultCookieName,
                CookieRequestCultureProvider.MakeCookieValue(new RequestCulture(language.ISOName)),
                new CookieOptions { Expires = DateTimeOffset.UtcNow.AddYears(1) }
            );
        }
    }
}
