/*
 * Renders the AnchorNavLinks view for an anchor-navigation model and can override which anchor is
 * marked active.
 */
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Components
{
    [ViewComponent(Name = "AnchorNavigation")]
    public class AnchorNavigationComponent : ViewComponent
    {
        public IViewComponentResult Invoke(AnchorsNavigationViewModel model, int? activePosition)
        {
            // A null position keeps whatever ActivePosition the caller's model already holds.
            if (activePosition != null)
            {
                model.ActivePosition = activePosition;
            }

            return View("AnchorNavLinks", model);
        }
    }
}
