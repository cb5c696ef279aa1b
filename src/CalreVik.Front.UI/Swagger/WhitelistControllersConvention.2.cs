/*
 * Action convention that makes only actions whose controller type lies under the Api area
 * namespace visible to ApiExplorer and Swagger.
 */
using Microsoft.AspNetCore.Mvc.ApplicationModels;

namespace CalreVik.Front.UI.Swagger
{
    public class WhitelistControllersConvention : IActionModelConvention
    {
        public void Apply(ActionModel action)
        {
            if (action.Controller.ControllerType.FullName.StartsWith("CalreVik.Front.UI.Areas.Api"))
            {
                action.ApiExplorer.IsVisible = true;
            }
            else
            {
                action.ApiExplorer.IsVisible = false;
            }
        }
    }
}
