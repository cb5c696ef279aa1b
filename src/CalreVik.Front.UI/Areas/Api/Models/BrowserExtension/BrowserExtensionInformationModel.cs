/*
 * Holds the settings sent to the browser extension, such as colors, language and opening message,
 * and builds the user's start page as a slash-joined route path.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Entities.Users;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionInformationModel
{
    public string ApplicationMainColor { get; set; }
    public string ApplicationSecondaryColor { get; set; }

    public string StartPageUser { get; set; }
    public long LanguageId { get; set; }
    public string OpenMessage { get; set; }

    public BrowserExtensionInformationModel()
    {

    }
    /// <summary>
    /// Joins the area if set, then the controller, then the action unless it is empty or Index,
    /// then the parameter if set, all with '/'. For example, an empty area, controller Home, action
    /// Index and parameter 5 give Home/5.
    /// </summary>
    public void LoadStartPageUser(StartPage startPage, string parameterStartPage)
    {
        List<string> startPageParts = new List<string>();
        if(!string.IsNullOrEmpty(startPage.Area))
        {
            startPageParts.Add(startPage.Area);
        }

        startPageParts.Add(startPage.Controller);
        if(!string.IsNullOrEmpty(startPage.Action) && startPage.Action!="Index")
        {
            startPageParts.Add(startPage.Action);
        }
        
        if (!string.IsNullOrEmpty(parameterStartPage))
        {
            startPageParts.Add(parameterStartPage);
        }

        StartPageUser = string.Join('/', startPageParts);
    }
}
