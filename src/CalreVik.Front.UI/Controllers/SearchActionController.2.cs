/*
 * Chooses which controller runs a metadata search by content and redirects there, optionally
 * saving the user's search mode. AI search wins when requested and licensed, otherwise the
 * full-text setting picks full-text search, else plain search. The target action keeps the same
 * name on every controller.
 */
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.UserSettings;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Framework.Search;
using CalreVik.BLL.Services.Licence;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Contrôleur de gestion des actions de recherche
    /// </summary>
    [RequireAuthentication]
    public class SearchActionController : CalreVikControllerBase
    {
        private readonly IUserSettingsServiceManagement _userSettingsServiceManagement;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IApplicationSettingService _applicationSettingService;

        public SearchActionController(IUserSettingsServiceManagement userSettingsServiceManagement, ILicenceManagementService licenceManagementService, IApplicationSettingService applicationSettingService)
        {
            _userSettingsServiceManagement = userSettingsServiceManagement;
            _licenceManagementService = licenceManagementService;
            _applicationSettingService = applicationSettingService;
        }

        public IActionResult MetadataSearchByContent(bool isAiSearch, string content, string redirectUrl = null, bool forceChangeSearchMode = false)
        {
            // Fallback used when neither AI nor full-text search applies.
            string searchType = "Search";

            if (isAiSearch && _licenceManagementService.IsModuleAvailable(LicenceModuleCode.AISEARCH))
            {
                searchType = "AiSearch";
            }
            else if (bool.Parse(_applicationSettingService.GetSettingValue("Technical_FullTextSearch", true)))
            {
                // bool.Parse throws unless the setting reads true or false, ignoring case.
                searchType = "FullTextSearch";
            }

            if (forceChangeSearchMode)
            {
                // The saved mode follows isAiSearch alone, so an unlicensed AI request still saves
                // Ai while redirecting elsewhere.
                SearchModeEnum searchMode = isAiSearch ? SearchModeEnum.Ai : SearchModeEnum.ExactKeyword;
                SearchModeSave(searchMode);
            }


            // Content and redirectUrl become route values, and a null redirectUrl is left out of
            // the URL.
            return RedirectToAction("MetadataSearchByContent", searchType, new { content, redirectUrl });
        }

        public void SearchModeSave(SearchModeEnum searchMode)
        {
            // The mode is stored for the current navigation user.
            _userSettingsServiceManagement.SaveLastSearchModeUsed(searchMode, NavigationContextManager.UserId.Value);
        }
    }
}
