#region Imports

using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

#endregion Imports

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Controller serving script resources
    /// </summary>
    public class ResourcesController : CalreVikControllerBase
    {
        #region Methods

        /// <summary>
        /// Serve '/Resources/ScriptResources' requests and give them _Resources.cshtml with JS resources wrapped tags
        /// </summary>
        /// <returns>_Resources.cshtml Razor View rendered as a partial view</returns>
        [AllowAnonymous]
        public IActionResult ScriptResources()
        {
            // The partial view takes this response content type, so the rendered _Resources markup
            // reaches the browser as JavaScript instead of HTML.
            HttpContext.Response.ContentType = "text/javascript";
            return PartialView("_Resources");
        }

        #endregion Methods
    }
}
