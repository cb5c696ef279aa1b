/*
 * Renders the AnchorNavLinks view for the given model.
 */
using Microsoft.AspNetCore.Mvc;

using CalreVik.Front.UI.Models.Shared;

using CalreVik.Front.BLL.MVC.Components;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "AnchorNavigation")]
    public class AnchorNavigationComponent : ViewComponent
    {
        public IViewComponentResult Invoke(AnchorsNavigationViewModel model, int? activePosition)
        {
            // A null activePosition keeps the model's existing ActivePosition; otherwise the
            // caller's model object is changed in place.
            if (activePosition.HasValue)
            {
                model.ActivePosition = activePosition;

            }
            return View("AnchorNavLinks", model);
        }
    }
}
