/*
 * Builds the browser-extension section of a user profile. Load reads a setting to decide whether
 * extension use is allowed, checks whether any of the user's API tokens is marked for extension
 * usage, and picks a store link from the browser name.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.APITokens;
using CalreVik.Front.BLL.Enums;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUser
{
    public class BrowserExtensionViewModel
    {
        public bool ExtensionTokenAlreadyExists { get; set; }

        public bool AllowUsage { get; set; }

        public string StoreAccessUrl { get; set; }

        public void Load(IApplicationSettingService applicationSettingService,
                        IApiTokenManagementService apiTokenManagementService,
                        long userId,
                        string browser)
        {
            // Only the setting value "true", in any letter case, allows usage; any other text,
            // such as "yes", leaves it off.
            AllowUsage = applicationSettingService.GetSettingValue("App_BrowserExtension_AuthorizeUse", true).ToLower() == "true";
            ExtensionTokenAlreadyExists = apiTokenManagementService.GetApiTokenForUser(userId, false, false, true).Any(ut => ut.ExtensionUsage);

            // Parsing ignores case, so "chrome" matches Chrome. An unparsable name, or a browser
            // other than Edge or Chrome, leaves StoreAccessUrl unset.
            if (System.Enum.TryParse(browser, true, out Front.BLL.Enums.BrowserForExtensionEnum parsedBrowser))
            {
                if (parsedBrowser == BrowserForExtensionEnum.Edge)
                {
                    StoreAccessUrl = applicationSettingService.GetSettingValue("App_BrowserExtension_EdgeStoreAccessUrl", true);
                }
                else if (parsedBrowser == BrowserForExtensionEnum.Chrome)
                {
                    StoreAccessUrl = applicationSettingService.GetSettingValue("App_BrowserExtension_GoogleStoreAccessUrl", true);
                }
            }
        }
    }
}
