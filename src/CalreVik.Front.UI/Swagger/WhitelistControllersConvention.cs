/*
 * Makes only actions of controllers whose full type name starts with CalreVik.Front.UI.Areas.Api
 * visible to ApiExplorer, and so to Swagger. Controllers whose name contains
 * BrowserExtensionController are excluded.
 */
using Microsoft.AspNetCore.Mvc.ApplicationModels;

namespace CalreVik.Front.UI.Swagger
{
  public class WhitelistControllersConvention : IActionModelConvention
  {
    public void Apply(ActionModel action)
    {
      var controllerType = action.Controller.ControllerType.FullName;

      if (controllerType.StartsWith("CalreVik.Front.UI.Areas.Api") && !controllerType.Contains("BrowserExtensionController"))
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
