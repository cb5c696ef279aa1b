/*
 * Development-only page that fills a multi-select with four items, one of them preselected, and
 * caps the selection at two.
 */
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Technical.Models.Tests.TelerikMultiSelectTest;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Front.BLL.MVC.RightManagement;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.Tests
{
    [Area("Technical")]
    [RequireAuthentication]
    [FeatureRequirement("Development")]
    public class TelerikMultiSelectTestController : CalreVikControllerBase
    {
        public IActionResult Index()
        {
            var model = new MultiSelectTestViewModel
            {
                SelectListItems = new List<SelectListItem>
                    {
                        new SelectListItem
                        {
                            // Value and Text are identical for every item, so a submitted value
                            // equals the label that was shown.
                            Value = "Item 1",
                            Text = "Item 1",
                        },
                        new SelectListItem
                        {
                            Value = "Item 2",
                            Text = "Item 2",
                            Selected = true
                        },
                        new SelectListItem
                        {
                            Value = "Item 3",
                            Text = "Item 3",
                        },
                        new SelectListItem
                        {
                            Value = "Item 4",
                            Text = "Item 4",
                        }
                    },
                MaxSelectedItems = 2,
            };
            // Item 2 starts selected and MaxSelectedItems is 2, which leaves room for one more
            // pick.
            return View(model);
        }
    }
}
