using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.AppSettingManagement;
using CalreVik.Front.UI.Models.Account;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Identity.Web;
using System;

namespace CalreVik.Front.UI.AuthenticationStartup
{
	/// <summary>
	/// Registers cookie sign-in with Azure AD as the challenge handler. The cookie settings match
	/// the generic OpenID Connect startup.
	/// </summary>
	public static class AzureADAuthenticationStartup
	{
		public static void ConfigureServices(IServiceCollection services, IConfiguration configuration)
		{
			// Signed-in users are recognised by the cookie. Unauthenticated requests are
			// challenged through the OpenIdConnect scheme.
			services.AddAuthentication(options =>
			{
				options.DefaultScheme = "Cookies";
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
				options.SlidingExpiration = true;
				// With sliding expiration, a request made after more than half of the 60 minutes
				// reissues the cookie for another 60.
				options.ExpireTimeSpan = TimeSpan.FromMinutes(60);
			})
			// The cookie scheme is the one added above, so Microsoft.Identity.Web adds none of its own.
			.AddMicrosoftIdentityWebApp(configuration, "AzureAd", cookieScheme: null);

			// Binds the AzureAd section to MicrosoftIdentityOptions so that changes can be written back to
			// appsettings.json.
			services.ConfigureWritable<MicrosoftIdentityOptions>(configuration.GetSection(AuthenticationSectionConsts.AzureAd), "appsettings.json");
		}
	}
}
