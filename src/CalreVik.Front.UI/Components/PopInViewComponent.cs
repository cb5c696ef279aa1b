/*
 * Renders the shared confirmation pop-in with a single action button, wrapping the arguments in a
 * DialogViewModel. Width and height default to 550 and 300, and popInName may be null.
 */
using CalreVik.Front.BLL.MVC.Components;
using CalreVik.Front.UI.Models.Shared.Dialogs;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "PopIn")]
    public class PopInViewComponent : CalreVikViewComponentBase
    {
        /// <summary>
        /// Completes synchronously through Task.FromResult. The view path is absolute, so it does
        /// not depend on the component's view search locations.
        /// </summary>
        public Task<IViewComponentResult> InvokeAsync(string headerDialog, string messageDialog, string actionText, string actionCallJs, string htmlTag, string popInName = null, int width = 550, int height = 300)
        {
            var model = CreateModel(headerDialog, messageDialog, actionText, actionCallJs, htmlTag, popInName, width, height);
            return Task.FromResult<IViewComponentResult>(View("~/Views/Shared/_ConfirmPopin.cshtml", model));
        }

        private DialogViewModel CreateModel(string headerDialog, string messageDialog, string actionText, string actionCallJs, string htmlTag, string popInName = null, int width = 550, int height = 300)
        {
            var model = new DialogViewModel(headerDialog, messageDialog, new List<DialogActionViewModel>() { new DialogActionViewModel(actionText, actionCallJs, false) }, htmlTag, true, width, height, popInName);
            return model;
        }
    }
}
