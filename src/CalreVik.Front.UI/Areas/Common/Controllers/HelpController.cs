/*
 * Serves the help panel and saves a user's complement to a help entry. GetHelp finds the help
 * entry for a controller, action and area. It builds a panel model holding that entry plus one
 * complement entry, either the stored one or a blank editable one, and renders it through a shared
 * partial view. SaveHelpComplement checks the complement customization right, saves through the
 * management service and answers with JSON notifications. Both actions read the active user's
 * navigation rights.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Help;
using CalreVik.BLL.Core.Services.Help;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Front.BLL.Notification;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Services.Security;
using System.Data.Common;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Controller hosting help-related actions (displaying help and saving edited help).
    /// </summary>
    [Area("Common")]
    public class HelpController : CalreVikControllerBase
    {
        #region Fields

        private readonly IHelpService _helpService;
        /// <summary>
        /// Complements are read two ways: as a full list when building the panel and by help id
        /// when saving.
        /// </summary>
        private readonly IHelpComplementService _helpComplementService;
        private readonly IUITranslationProvider _translationProvider;
        /// <summary>
        /// Performs the save and reports its outcome as a result enum that the save action maps to
        /// notifications.
        /// </summary>
        private readonly IHelpManagementService _helpManagementService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpController"/> class.
        /// </summary>
        /// <param name="helpService">The help service.</param>
        /// <param name="helpComplementService">The help complement service.</param>
        /// <param name="translationProvider">The UI translation provider.</param>
        /// <param name="helpManagementService">The help management service.</param>
        public HelpController(IHelpService helpService, IHelpComplementService helpComplementService,
            IUITranslationProvider translationProvider, IHelpManagementService helpManagementService)
        {
            _helpService = helpService;
            _helpComplementService = helpComplementService;
            _translationProvider = translationProvider;
            _helpManagementService = helpManagementService;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Retrieves help content based on controller, action, and area labels.
        /// Includes optional help complement customization if permitted.
        /// </summary>
        /// <param name="controllerName">The controller label.</param>
        /// <param name="actionName">The action label.</param>
        /// <param name="areaName">The area label.</param>
        /// <returns>A partial view containing help content, or <c>null</c> if no help found.</returns>
        public IActionResult GetHelp(string controllerName, string actionName, string areaName)
        {
            // Here the edit right only sets a flag on the panel model; the save action checks the
            // same right again on its own.
            INavigationRightsCache userRights = ActiveUserRightsProvider.GetNavigationRights();
            bool userHaveRightToEdit = userRights.HaveHelpComplementCustomization;

            CalreVik.BLL.Core.Entities.Help.Help help = _helpService.GetByRouteLabels(controllerName, actionName, areaName);
            if (help == null)
            {
                // When the route has no help entry, an empty result is returned instead of a
                // partial view, so the caller receives no panel markup.
                return new EmptyResult();
            }

            string helpContent = help.GetLabel();

            PanelBarViewModel panelBarModel = new PanelBarViewModel();
            panelBarModel.UserCanEditComplement = userHaveRightToEdit;

            // The main entry is not marked editable; only the complement entry added below sets
            // IsEditable.
            HelpViewModel helpModel = new HelpViewModel
            {
                Content = helpContent,
                Id = help.Id,
                Title = UITranslationProvider.GetLabel("Generic.Labels", "help")
            };

            panelBarModel.HelpViewModels.Add(helpModel);
            // Value requires the loaded help to have a non-null id and throws otherwise.
            panelBarModel.HelpId = help.Id.Value;

            // GetAll loads every complement and keeps the first whose HelpId matches, so if
            // several match only that one is shown.
            var helpComplement = _helpComplementService.GetAll().FirstOrDefault(h => h.HelpId == help.Id);
            if (helpComplement != null)
            {
                string helpComplementContent = helpComplement.GetLabel();

                HelpViewModel helpViewModel = new HelpViewModel
                {
                    Content = helpComplementContent,
                    IsEditable = true,
                    Id = helpComplement.Id,
                    Title = UITranslationProvider.GetLabel("Generic.Labels", "complement")
                };
                panelBarModel.HelpViewModels.Add(helpViewModel);
            }
            else
            {
                // With no stored complement, a blank editable entry without an Id is still added,
                // so the panel always holds exactly two entries.
                HelpViewModel helpViewModel = new HelpViewModel
                {
                    Content = string.Empty,
                    IsEditable = true,
                    Title = UITranslationProvider.GetLabel("Generic.Labels", "complement")
                };
                panelBarModel.HelpViewModels.Add(helpViewModel);
            }

            return PartialView("~/Views/Shared/_HelpPanel.cshtml", panelBarModel);
        }

        /// <summary>
        /// Saves the help complement text for a given help entry.
        /// Provides feedback through notifications.
        /// </summary>
        /// <param name="helpId">The ID of the help entry.</param>
        /// <param name="helpComplementText">The complement text to save.</param>
        /// <returns>A JSON result containing user notifications describing the save outcome.</returns>
        public IActionResult SaveHelpComplement(long helpId, string helpComplementText)
        {
            // The right is checked before any read or write, so a user without it gets a 403
            // status and nothing is saved.
            if (!ActiveUserRightsProvider.GetNavigationRights().HaveHelpComplementCustomization)
            {
                return StatusCode(403);
            }

            UserNotification notification = null;
            List<UserNotification> notifications = new List<UserNotification>();
            // When no complement exists yet for this help entry, a null complement id is passed to
            // Save.
            var helpComplement = _helpComplementService.GetByHelpId(helpId);
            var helpManagementResult = _helpManagementService.Save(helpId, helpComplementText, helpComplement?.Id);

            // Each result value matches at most one of the three checks below, so the list holds
            // zero or one notification. A result that none of them covers gives an empty array.
            if (helpManagementResult.HelpManagementResultEnum == HelpManagementResultEnum.AlreadyExists ||
                helpManagementResult.HelpManagementResultEnum == HelpManagementResultEnum.UpdateSuccess)
            {
                // The message text is the description attached to the result enum value.
                notification = new UserNotification("success", helpManagementResult.HelpManagementResultEnum.GetDescription());
                notifications.Add(notification);
            }

            if (helpManagementResult.HelpManagementResultEnum == HelpManagementResultEnum.AddSuccess)
            {
                notification = new UserNotification("warn", helpManagementResult.HelpManagementResultEnum.GetDescription());
                notifications.Add(notification);
            }

            if (helpManagementResult.HelpManagementResultEnum == HelpManagementResultEnum.Error)
            {
                notification = new UserNotification("error", helpManagementResult.HelpManagementResultEnum.GetDescription());
                notifications.Add(notification);
            }

            // The notifications go back to the client as a JSON array, even when it is empty.
            return Json(notifications);
        }
        #endregion
    }
}
