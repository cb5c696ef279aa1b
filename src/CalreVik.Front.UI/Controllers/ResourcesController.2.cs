using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Controllers
{
    /// <summary>
    /// Contrôleur permettant de fournir des resources au client
    /// </summary>
    public class ResourcesController : CalreVikControllerBase
    {
        /// <summary>
        /// Service web servant à exposer des resources de l'application sous forme de fichier JavaScript
        /// Sera utilisé par l'application Web
        /// </summary>
        /// <returns></returns>
        [AllowAnonymous]
        public IActionResult ScriptResources()
        {
            // The content type is set so browsers run the rendered view as a script; without it
            // the partial would be served with the default HTML type.
            Response.ContentType = "text/javascript";
            // A partial view is used so no layout wraps the output, which must contain only
            // script.
            return PartialView("_Resources");
        }
    }
}
