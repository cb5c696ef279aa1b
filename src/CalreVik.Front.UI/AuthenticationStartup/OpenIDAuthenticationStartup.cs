/*
 * Registers sign-in through a generic OpenID Connect provider: a cookie named by UICookiesConsts
 * keeps the session, and unauthenticated requests are challenged through the OpenIdConnect
 * handler, which signs its result back into that cookie. Provider settings are read from the
 * OpenIdConnect configuration section.
 */
using CalreVik.Contracts.Constants.UI;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.AuthenticationStartup
{
	public static class OpenIDAuthenticationStartup
	{
		public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
		{
			services.AddAuthentication(options =>
			{
				options.DefaultScheme = "Cookies";
				// Challenges with no scheme named go to the provider; the LogIn path below is used
				// only when the cookie scheme itself is challenged.
				options.DefaultChallengeScheme = "OpenIdConnect";
			})
			.AddCookie(options =>
			{
				options.Cookie.Name = UICookiesConsts.AuthenticationCookie;
				options.LoginPath = new PathString("/Account/LogIn");
				options.LogoutPath = new PathString("/Account/SignOut");
				options.AccessDeniedPath = new PathString("/Errors/RightError");
				options.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
				options.Cookie.HttpOnly = true;
				// With sliding expiration, a request made after half of the 60 minutes has passed
				// reissues the cookie, so an active user stays signed in and 60 idle minutes end
				// the session.
				options.SlidingExpiration = true;
				options.ExpireTimeSpan = TimeSpan.FromMinutes(60);
			})
			.AddOpenIdConnect(options =>
			{
				options.SignInScheme = "Cookies";
				options.Authority = configuration.GetValue<string>("OpenIdConnect:Issuer");
				options.ClientId = configuration.GetValue<string>("OpenIdConnect:ClientId");
				options.ClientSecret = configuration.GetValue<string>("OpenIdConnect:ClientSecret");
				// Authorization code flow with the callback parameters in the query string; claims
				// from the userinfo endpoint are added to those of the ID token.
				options.ResponseType = "code";
				options.ResponseMode = "query";
				options.GetClaimsFromUserInfoEndpoint = true;

				options.SignedOutRedirectUri = "/Account/Login?logout=true"; // Page after disconnect for external authentication
				// Configuration keys are case-insensitive, so this reads the same section as the
				// other OpenIdConnect keys; the value is space-separated, e.g. "openid profile
				// email" adds three scopes.
				string scopeConfigurationValue = configuration.GetValue<string>("OpenIDConnect:Scope");
				scopeConfigurationValue.Split(" ", StringSplitOptions.TrimEntries).ToList().ForEach(scope =>
				{
					options.Scope.Add(scope);
				});
				// A token is accepted only when its issuer equals the configured authority string
				// and its audience equals the client id.
				options.TokenValidationParameters = new TokenValidationParameters
				{
					ValidIssuer = options.Authority,
					ValidAudience = options.ClientId
				};


				options.Events.OnRedirectToIdentityProviderForSignOut = context =>
				{
					// Sent with the end-session request so the provider sends the browser back to
					// this configured address after logging out.
					context.ProtocolMessage.PostLogoutRedirectUri = configuration.GetValue<string>("OpenIdConnect:PostLogoutRedirectUri");
					return Task.CompletedTask;
				};

				// Keeps the received tokens in the authentication properties stored with the
				// cookie, so they can be read later for the signed-in user.
				options.SaveTokens = true;

			});
		}
	}
}
