/*
 * Sets up authentication where the cookie scheme is the default and WS-Federation is the challenge
 * scheme. Requests are authenticated from the cookie, and a challenge sends the user to the
 * WS-Federation handler, whose options are bound from the ADFS configuration section. The cookie
 * setup matches the other startup classes except for its logout path, /Account/SignOut.
 */
using System;
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.WsFederation;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using CalreVik.Framework.Logging;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.UI;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.AuthenticationStartup;

public static class AdfsAuthenticationStartup
{
    public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
    {
        services.AddAuthentication(options =>
                {
                    options.DefaultScheme = "Cookies";
                    options.DefaultChallengeScheme = "WsFederation";
                })
                .AddCookie(options =>
                 {
                     options.Cookie.Name = UICookiesConsts.AuthenticationCookie;
                     options.LoginPath = new PathString("/Account/LogIn");
                     options.LogoutPath = new PathString("/Account/SignOut");
                     options.AccessDeniedPath = new PathString("/Errors/RightError");
                     options.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                     options.Cookie.HttpOnly = true;
                    
                     // With sliding expiration, a request made after more than half of the 60
                     // minutes has passed reissues the cookie with a fresh window. For example, a
                     // cookie issued at minute 0 and used at minute 40 then expires at minute 100.
                     options.SlidingExpiration = true;
                     options.ExpireTimeSpan = TimeSpan.FromMinutes(60);
                 })
                .AddWsFederation(options =>
                {
                    // Keys under the ADFS section are copied by property name onto the
                    // WS-Federation options.
                    configuration.Bind(AuthenticationSectionConsts.ADFS, options);
                
                });
    }
}
