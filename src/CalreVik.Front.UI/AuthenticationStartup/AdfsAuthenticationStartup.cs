/*
 * Registers cookie-based sign-in with WS-Federation as the challenge handler. Each request carries
 * the user's identity in a cookie that lasts 60 minutes and slides forward with activity. When
 * sign-in is required, the user is sent to the WS-Federation provider, whose settings are bound
 * from the ADFS configuration section. ConfigureServices must run during service registration,
 * before the authentication middleware handles requests.
 */
using CalreVik.Contracts.Constants.UI;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace CalreVik.Front.UI.AuthenticationStartup
{
    public static class AdfsAuthenticationStartup
    {
        public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
        {
            services.AddAuthentication(options =>
            {
                options.DefaultScheme = CookieAuthenticationDefaults.AuthenticationScheme;
                // Because challenges default to WS-Federation, the cookie's LoginPath is used only
                // when the cookie scheme is challenged explicitly. Forbid still falls back to the
                // cookie scheme and its AccessDeniedPath.
                options.DefaultChallengeScheme = Microsoft.AspNetCore.Authentication.WsFederation.WsFederationDefaults.AuthenticationScheme;
            })
            .AddCookie(options =>
            {
                options.Cookie.Name = UICookiesConsts.AuthenticationCookie;
                options.LoginPath = new PathString("/Account/LogIn");
                options.LogoutPath = new PathString("/Account/LogOut");
                options.AccessDeniedPath = new PathString("/Errors/RightError");
                options.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                options.Cookie.HttpOnly = true;
                options.SlidingExpiration = true;
                options.ExpireTimeSpan = TimeSpan.FromMinutes(60);
            })
            .AddWsFederation(options =>
            {
                configuration.GetSection(AuthenticationSectionConsts.ADFS).Bind(options);
            });
        }
    }
}
