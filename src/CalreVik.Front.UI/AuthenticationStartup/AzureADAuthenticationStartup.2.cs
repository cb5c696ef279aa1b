/*
 * Sets up authentication for Azure AD. The cookie scheme is the default, and challenges go to the
 * OpenID Connect handler that Microsoft.Identity.Web registers from the "AzureAd" configuration
 * section. A Settings object is then registered against that same section, together with the name
 * of the appsettings.json file.
 */
using System;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Identity.Web;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.AppSettingManagement;
using CalreVik.Front.UI.Models.Account;

namespace CalreVik.Front.UI.AuthenticationStartup;

public static class AzureADAuthenticationStartup
{
    public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
    {
        services.AddAuthentication(options =>
                {
                    options.DefaultScheme = "Cookies";
                    // This must equal the scheme name that AddMicrosoftIdentityWebApp registers by
                    // default, "OpenIdConnect", or challenges would find no handler.
                    options.DefaultChallengeScheme = "OpenIdConnect";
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
                .AddMicrosoftIdentityWebApp(configuration, "AzureAd");
        
        services.ConfigureWritable<Settings>(
            configuration.GetSection(AuthenticationSectionConsts.AzureAd), "appsettings.json");
    }
}
