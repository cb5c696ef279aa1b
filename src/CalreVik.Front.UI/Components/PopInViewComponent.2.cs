/*
 * Renders a confirmation pop-in with a single action. InvokeAsync hands its arguments to
 * CreateModel, which wraps them in a DialogViewModel. The model is shown through one shared view
 * and wrapped in a completed task, since no work is awaited.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;

using CalreVik.Front.UI.Models.Shared.Dialogs;

using CalreVik.Framework.Logging;
using CalreVik.Front.BLL.MVC.Components;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "PopIn")]
    public class PopInViewComponent : CalreVikViewComponentBase
    {
        /// <summary>
        /// Width and height default to 550 by 300; the dialog always has exactly one action,
        /// running actionCallJs.
        /// </summary>
        public Task<IViewComponentResult> InvokeAsync(string headerDialog, string messageDialog,
            string actionText, string actionCallJs, string htmlTag, string popInName = null,
            int width = 550, int height = 300)
        {
            DialogViewModel model = CreateModel(headerDialog, messageDialog, actionText,
                actionCallJs, htmlTag, popInName, width, height);
            // Fixed view path, so every pop-in shares the confirmation layout.
            return Task.FromResult((IViewComponentResult)View("~/Views/Shared/_ConfirmPopin.cshtml", model));
        }

        private DialogViewModel CreateModel(string headerDialog, string messageDialog,
            string actionText, string actionCallJs, string htmlTag, string popInName = null,
            int width = 550, int height = 300)
        {
            // popInName is the sixth parameter here but goes last to the DialogViewModel
            // constructor, after width and height, so the two argument orders must not be mixed up
            // when arguments change.
            DialogViewModel result = new DialogViewModel(headerDialog, messageDialog, new()
                    {new DialogActionViewModel(actionText, actionCallJs, false)}, htmlTag,
                true, width, height, popInName);
            return result;
        }
    }
}
