/*
 * Serves the simple search page to authenticated users; Index renders the default view with a
 * freshly constructed SimpleSearchViewModel and does no other work.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Models.Result;
using CalreVik.Front.UI.Models.SimpleSearch;
using Microsoft.AspNetCore.Mvc;
using System;

namespace CalreVik.Front.UI.Controllers.Search
{
  [RequireAuthentication]
  public class SimpleSearchController : CalreVikControllerBase
  {
    public SimpleSearchController()
    {
    }

    [RequireAuthentication]
    public IActionResult Index()
    {
      SimpleSearchViewModel model = new SimpleSearchViewModel();
      return View(model);
    }
  }
}
