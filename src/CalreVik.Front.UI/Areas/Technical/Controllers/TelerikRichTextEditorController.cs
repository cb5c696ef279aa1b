/*
 * Returns the Telerik rich text editor demo view by its full path; authentication and the area are
 * set on the action, not on the class.
 */
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    public class TelerikRichTextEditorController : Controller
    {
        [RequireAuthentication]
        [Area("Technical")]
        public IActionResult Index()
        {
            return View("~/Areas/Technical/Views/TelerikRichTextEditor/TelerikRichTextEditor.cshtml");
        }
    }
}
