/*
 * Serves the help panel for a page and stores a per-help complement text. GetHelp finds the help
 * entry from the route labels of the current page. It builds a PanelBarViewModel that holds the
 * main help plus one complement entry, and renders the shared help panel partial.
 * SaveHelpComplement lets the help management service save the complement text under the help id,
 * then turns the outcome into JSON notifications. Both actions read
 * HaveHelpComplementCustomization, so the edit flag set by GetHelp follows the same right that
 * SaveHelpComplement enforces.
 */
using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Core.Entities.Menus.Helpers;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Help;
using CalreVik.BLL.Services.Help;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.DAL.Context;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Account.Models.UserManagement;
using CalreVik.Front.UI.Helpers.NavigationUrl;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// The UI Layer.
/// </summary>
namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class HelpController : CalreVikControllerBase
    {

        #region Fields

        readonly IHelpService _helpService;
        /// <summary>
        /// Stored complements: GetHelp scans GetAll for a matching HelpId, while SaveHelpComplement
        /// uses GetByHelpId.
        /// </summary>
        readonly IHelpComplementService _helpComplementService;
        readonly IUITranslationProvider _translationProvider;
        /// <summary>
        /// Saves the complement and reports the outcome as a HelpManagementResultEnum value, which
        /// SaveHelpComplement maps to notifications.
        /// </summary>
        readonly IHelpManagementService _helpManagementService;

        #endregion

        #region Constructor

        public HelpController(IHelpService helpService,
                              IHelpComplementService helpComplementService,
                              IUITranslationProvider translationProvider,
                              IHelpManagementService helpManagementService)
        {
            _helpService = helpService;
            _helpComplementService = helpComplementService;
            _translationProvider = translationProvider;
            _helpManagementService = helpManagementService;
        }

        #endregion


        /// <summary>
        /// Cette méthode retourne le help associé aux labels de route passés en paramétre.
        /// </summary>
        /// <param name="controllerLabel"></param>
        /// <param name="actionLabel"></param>
        /// <param name="areaLabel"></param>
        /// <returns></returns>
        public IActionResult GetHelp(string controllerLabel,
                                     string actionLabel,
                                     string areaLabel)

        {

            // This right only sets the panel's edit flag here; SaveHelpComplement checks the same
            // right again before it writes anything.
            var navigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();
            var userCanEditComplement = navigationRightsCache.HaveHelpComplementCustomization;

            // The help is found by all three labels together; when none matches, the action stops
            // before any model is built.
            Help help = _helpService.GetByRouteLabels(controllerLabel, actionLabel, areaLabel);

            if (help == null)
            {
                return null;
            }

            // GetLabel gives the translated help text, which becomes the first panel entry and is
            // not marked editable here.
            var helpContent = help.GetLabel();
            var panelbarHelpViewModel = new PanelBarViewModel();
            panelbarHelpViewModel.UserCanEditComplement = userCanEditComplement;

            var helpViewModel = new HelpViewModel()
            {
                Content = helpContent,
                Id = help.Id,
                Title = UITranslationProvider.GetLabel("Generic.Labels","help")
            };

            panelbarHelpViewModel.HelpViewModels.Add(helpViewModel);


            // The main help's id is stored on the panel model; SaveHelpComplement takes a help id
            // as the key of the complement it saves.
            panelbarHelpViewModel.HelpId = help.Id.Value;

            //Complement d'aide
            var helpComplement = _helpComplementService.GetAll().FirstOrDefault(h => h.HelpId == help.Id);
            // GetAll loads every complement and keeps the first whose HelpId equals this help's
            // id. Either branch appends exactly one complement entry after the main help, so the
            // panel always holds two entries.
            if (helpComplement != null)
            {
                var helpComplementContent = helpComplement.GetLabel();
                var helpComplementViewModel = new HelpViewModel()
                {
                    Content = helpComplementContent,
                    IsEditable = true,
                    Id = helpComplement.Id,
                    Title = UITranslationProvider.GetLabel("Generic.Labels","complement")
                };
                panelbarHelpViewModel.HelpViewModels.Add(helpComplementViewModel);
            }
            else
            {
                // With no stored complement, an empty editable entry with no Id is added, so a
                // first complement can be written.
                var helpComplementViewModel = new HelpViewModel()
                {
                    Content = string.Empty,
                    IsEditable = true,
                    Title = UITranslationProvider.GetLabel("Generic.Labels","complement")
                };
                panelbarHelpViewModel.HelpViewModels.Add(helpComplementViewModel);
            }

            return PartialView("~/Views/Shared/_HelpPanel.cshtml", panelbarHelpViewModel);

        }

        /// <summary>
        /// Sauvegarde de l'aide complément
        /// </summary>
        /// <param name="helpId"></param>
        /// <param name="helpComplementText"></param>
        /// <returns></returns>
        public IActionResult SaveHelpComplement(long helpId, string helpComplementText)
        {
            // Returns 403 before reading or writing any complement when the user lacks the
            // customization right.
            if (!ActiveUserRightsProvider.GetNavigationRights().HaveHelpComplementCustomization)
            {
                return StatusCode(403);
            }

            UserNotification userNotification = null;

            var userNotifications = new List<UserNotification>();

            // The existing complement's Id, or null when this help has none yet, is passed to Save
            // along with the help id and the text.
            var helpComplement = _helpComplementService.GetByHelpId(helpId);
            var result = _helpManagementService.Save(helpId, helpComplementText, helpComplement?.Id);


            // Each outcome maps to one level and uses the enum description as its message: Saved
            // or Updated give success, NothingToDo a warning, NotFoundError an error. Any other
            // value leaves the list empty, and an empty JSON array is returned.
            if (result.HelpManagementResultEnum == HelpManagementResultEnum.Saved  || result.HelpManagementResultEnum == HelpManagementResultEnum.Updated)
            {
                userNotification = new UserNotification("success", result.HelpManagementResultEnum.GetDescription());
                userNotifications.Add(userNotification);
            }

            if (result.HelpManagementResultEnum == HelpManagementResultEnum.NothingToDo)
            {
                userNotification = new UserNotification("warn", result.HelpManagementResultEnum.GetDescription());
                userNotifications.Add(userNotification);
            }

            if (result.HelpManagementResultEnum == HelpManagementResultEnum.NotFoundError)
            {
                userNotification = new UserNotification("error", result.HelpManagementResultEnum.GetDescription());
                userNotifications.Add(userNotification);
            }

            return Json(userNotifications);

        }
    }
}
