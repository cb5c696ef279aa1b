/*
 * Serves the long-chain Telerik diagram demo: Index returns the page and GraphStructure returns
 * the fixed TelerikGraphDataLongChain sample as JSON, using nothing from the request.
 */
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Data.GraphSamples;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [RequireAuthentication]
    [Area("Technical")]
    public class TelerikGraphLongChainController:Controller
    {
        public IActionResult Index()
        {
            return View();
        }

        public JsonResult GraphStructure()
        {
            var expectedData = TelerikGraphExample.TelerikGraphDataLongChain;
            var jsonResponse = new JsonResult(expectedData);
            return jsonResponse;
        }
    }
}
