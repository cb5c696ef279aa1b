/*
 * Decides whether the browser extension is offered and whether the user already holds an extension
 * token.
 */
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.APITokens;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu;

public class BrowserExtensionViewModel
{
    public bool ExtensionTokenAlreadyExists { get; set; }

    public bool AllowUsage { get; set; }

    public string StoreAccessUrl { get; set; }

    public void Load(IApplicationSettingService applicationSettingService, IApiTokenManagementService apiTokenManagementService, long userId)
    { 
        // The comparison ignores case, so a setting of "True" or "TRUE" allows use and any other
        // value forbids it.
        AllowUsage = applicationSettingService.GetSettingValue("App_BrowserExtension_AuthorizeUse", true).ToLower() == "true";
        // An empty token list yields false.
        ExtensionTokenAlreadyExists = apiTokenManagementService.GetApiTokenForUser(userId, false, false, true).Any(ut => ut.ExtensionUsage == true);

    }
}
