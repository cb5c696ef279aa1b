/*
 * Development-only page for an editable list of typed parameters. Index seeds three strings, an
 * integer and two booleans. Save lists back the name, type and value of each posted entry.
 */
using System.Linq;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Technical.Models.Tests.EditableList;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.Tests
{
    [Area("Technical")]
    [RequireAuthentication]
    [FeatureRequirement("Development")]
    public class ListEditorController : CalreVikControllerBase
    {
        public IActionResult Index()
        {
            var model = new EditableListModel();
            model.Params.Add(new EditableItemModel("String 1", "Value 1"));
            model.Params.Add(new EditableItemModel("String 2", "Value 2"));
            model.Params.Add(new EditableItemModel("String 3", "Value 3"));
            // The long and bool constructor overloads give one entry for each non-string type,
            // next to the strings.
            model.Params.Add(new EditableItemModel("Integer", 120L));
            model.Params.Add(new EditableItemModel("Bool True", true));
            model.Params.Add(new EditableItemModel("Bool False", false));
            return View(model);
        }

        public IActionResult Save(EditableListModel model)
        {
            var index = 1;
            // The captured index goes up once per element, numbering the lines from 1 in list
            // order. string.Join enumerates the sequence once, so no number repeats.
            ViewData["Message"] = string.Join("<br/>", model.Params.Select(m => $"{index++} {m.Name}, type : {m.ValueType}, Value : {m.GetValue()}"));
            return View("SaveResult");
        }
    }
}
