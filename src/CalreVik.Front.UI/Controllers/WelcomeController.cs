/*
 * Serves the welcome message as a partial view. Its one POST action chooses translation keys by
 * context and fetches that context's picture. It then formats the header with the signed-in user's
 * first name and renders a shared partial.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Welcome;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Controllers
{
    public class WelcomeController : CalreVikControllerBase
    {
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        [HttpPost]
        public IActionResult LoadWelcomeMessage(Contracts.Constants.Welcome.WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Any context other than Dashboard, not only a marketplace one, gets the marketplace
            // header and message keys.
            string header = welcomeMessageContext == Contracts.Constants.Welcome.WelcomeMessageContextEnum.Dashboard ? "welcomeMessageDefaultHeader" : "marketplaceWelcomeMessageDefaultHeader";
            string message = welcomeMessageContext == Contracts.Constants.Welcome.WelcomeMessageContextEnum.Dashboard ? "welcomeMessageContent" : "marketplaceWelcomeMessageContent";

            // The header label is a format string filled with the current user's first name. The
            // message label takes no arguments.
            var model = new WelcomeMessageModel()
            {
                WelcomePicturePath = WelcomeService.GetActualWelcomePicture(welcomeMessageContext),
                WelcomeMessageHeader = UITranslationProvider.GetLabelFormat("UI.Administration.CustomInterface", header, NavigationContextManager.User.FirstName),
                WelcomeMessage = UITranslationProvider.GetLabel("UI.Administration.CustomInterface", message)
            };
            // A partial view renders without a layout, so the response is an HTML fragment.
            return PartialView("~/Views/Shared/Welcome/_WelcomeMessageView.cshtml", model);
        }
    }
}
