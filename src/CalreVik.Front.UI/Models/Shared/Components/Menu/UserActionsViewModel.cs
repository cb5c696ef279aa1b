/*
 * Gathers what the user actions menu needs: the active language's style key and whether the
 * session marks the login as external.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Front.BLL.Session;
using Microsoft.AspNetCore.Http;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Models.Shared.Components.Menu
{
    public class UserActionsViewModel
    {
        public string ActiveLanguageStyleKey { get; set; }
        public bool IsExternalAuthentication { get; set; }

        public void Load(IHttpContextAccessor httpContextAccessor, Language activeLanguage)
        {
            // A null activeLanguage leaves ActiveLanguageStyleKey null.
            ActiveLanguageStyleKey = activeLanguage?.StyleKey;
            // The flag is read only when the session key exists, and otherwise it stays false. The
            // stored object is cast to bool, so a value of any other type throws.
            if (httpContextAccessor.KeyExistsInSession(SessionKeys.IsExternalAuthentication))
            {
                IsExternalAuthentication = (bool)httpContextAccessor.GetElementInSession<object>(SessionKeys.IsExternalAuthentication);
            }
        }
    }
}
