/*
 * Renders a Razor view to a string instead of writing it to the response. It sets the model on the
 * controller's ViewData, resolves the composite view engine from request services, finds the view,
 * renders it into a StringWriter and returns that writer's text.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System.IO;
using System.Threading.Tasks;

namespace CalreVik.Front.BLL.MVC.RenderingHelper
{
    public static class ControllerExtensions
    {
        public async static Task<string> RenderViewAsync<TModel>(this Controller controller, string viewName, TModel model, bool mainPage = false)
        {
            // A null or empty name falls back to the current action's name, which is MVC's default
            // view lookup.
            if (string.IsNullOrEmpty(viewName))
            {
                viewName = controller.ControllerContext.ActionDescriptor.ActionName;
            }

            controller.ViewData.Model = model;

            using (var writer = new StringWriter())
            {
                ICompositeViewEngine viewEngine = controller.HttpContext.RequestServices.GetService(typeof(ICompositeViewEngine)) as ICompositeViewEngine;
                ViewEngineResult viewResult = viewEngine.FindView(controller.ControllerContext, viewName, mainPage);

                // A view that cannot be found yields an empty string rather than an exception.
                if (!viewResult.Success)
                {
                    return string.Empty;
                }

                ViewContext viewContext = new ViewContext(
                    controller.ControllerContext,
                    viewResult.View,
                    controller.ViewData,
                    controller.TempData,
                    writer,
                    new HtmlHelperOptions()
                );

                await viewResult.View.RenderAsync(viewContext);

                return writer.GetStringBuilder().ToString();
            }
        }
    }
}
