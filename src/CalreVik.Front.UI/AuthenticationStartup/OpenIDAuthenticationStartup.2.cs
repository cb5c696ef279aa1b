/*
 * Sets up cookie authentication with an OpenID Connect challenge. The handler uses the
 * authorization code flow against the issuer, client id and secret read from the OpenIdConnect
 * configuration section. Claims are also fetched from the userinfo endpoint, and the resulting
 * sign-in is written to the cookie scheme along with the saved tokens. On sign-out the provider is
 * sent a configured post-logout redirect URI.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using CalreVik.Framework.Logging;
using CalreVik.BLL.Services.Security;
using CalreVik.Contracts.Constants.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.Tokens;

namespace CalreVik.Front.UI.AuthenticationStartup;

public static class OpenIDAuthenticationStartup
{
    public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
    {
        services.AddAuthentication(options =>
                {
                    options.DefaultScheme = "Cookies";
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
                .AddOpenIdConnect(options =>
                {
                    options.SignInScheme = "Cookies";
                    // The same Issuer value also becomes ValidIssuer below, so tokens whose issuer
                    // differs from this authority are rejected.
                    options.Authority = configuration.GetValue<string>("OpenIdConnect:Issuer");
                    options.ClientId = configuration.GetValue<string>("OpenIdConnect:ClientId");
                    options.ClientSecret = configuration.GetValue<string>("OpenIdConnect:ClientSecret");
                    // The code flow with query response mode means the provider returns the
                    // authorization code in the callback URL's query string.
                    options.ResponseType = "code";
                    options.ResponseMode = "query";
                    options.GetClaimsFromUserInfoEndpoint = true;
                    options.SignedOutRedirectUri = "/Account/Login?logout=true";

                    // Configuration keys are case-insensitive, so "OpenIDConnect" reads the same
                    // section as "OpenIdConnect". The value is split on single spaces, so "openid
                    // profile email" adds three scopes. TrimEntries does not drop empty pieces, so
                    // a double space yields an empty entry. If the key is missing, scope is null
                    // and Split throws when these options are built.
                    var scope = configuration.GetValue<string>("OpenIDConnect:Scope");
                    var scopes = scope.Split(" ", System.StringSplitOptions.TrimEntries).ToList();
                    scopes.ForEach(scope => options.Scope.Add(scope));
                    
                    // ValidAudience is the client id, so only tokens issued for this client pass
                    // validation.
                    options.TokenValidationParameters = new TokenValidationParameters
                    {
                        ValidIssuer = options.Authority,
                        ValidAudience = options.ClientId
                    };

                    // The URI is read from configuration on every sign-out rather than once at
                    // startup.
                    options.Events.OnRedirectToIdentityProviderForSignOut = context =>
                    {
                        // add the possibility to logout to be redirect to identity provider
                        context.ProtocolMessage.PostLogoutRedirectUri = 
                            configuration.GetValue<string>("OpenIdConnect:PostLogoutRedirectUri");
                        return Task.CompletedTask;
                    };
                    
                    // Saved tokens are stored in the authentication properties, which end up
                    // inside the authentication cookie.
                    options.SaveTokens = true;
                });
    }
}
