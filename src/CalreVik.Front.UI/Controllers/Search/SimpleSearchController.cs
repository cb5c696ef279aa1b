/*
 * Serves the simple search page: its one action, Index, is open only to authenticated users,
 * builds a SimpleSearchViewModel from the base controller's context accessor, and renders the
 * default view with that model.
 */
using System;

using Microsoft.AspNetCore.Mvc;

using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Kendo.Mvc;

using CalreVik.Front.UI.Models.SimpleSearch;

using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.MVC.Controllers;

using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.Front.UI.Controllers.Search
{
    [RequireAuthentication]
    public class SimpleSearchController : CalreVikControllerBase
    {
        public SimpleSearchController() { }

        [RequireAuthentication]
        public IActionResult Index()
        {
            INavigationRightsCache navigationRightsCache = base.ActiveUserRightsProvider.GetNavigationRights(false);
            // Index passes no data of its own to the view; the model gets only the base
            // controller's context accessor.
            SimpleSearchViewModel model = new SimpleSearchViewModel(base.ContextAccessor);
            return View(model);

        }
    }
}
