/*
 * Extends the category settings list with URL detection entries. The constructor creates
 * UrlDetectionList empty, so views can enumerate it before anything is added.
 */
using System.Collections.Generic;
using CalreVik.Front.BLL.BrowserExtension;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings
{
    public class BrowserExtensionSettingsViewModel : SettingsListByCategoryModel
    {
        public BrowserExtensionSettingsViewModel()
        {
            UrlDetectionList = new List<BrowserExtensionUrlDetection>();
        }

        public List<BrowserExtensionUrlDetection> UrlDetectionList { get; set; }
    }
}
