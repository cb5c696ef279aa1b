/*
 * Builds website URLs: the password-change start page from a token, the login page, a user profile
 * page and the site root.
 */
namespace CalreVik.BLL.Services.NavigationUrl
{
    public interface IWebsiteUrlProvider
    {
        string GetInitPasswordChangeUrl(string token);

        string GetLoginPageUrl(string returnUrl = null, string query = null);

        string GetUserProfileUrl(long userId);

        string ResolveWebsiteUrl();
    }
}
