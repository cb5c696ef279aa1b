using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.AspNetCore.Mvc.Rendering
{
    /// <summary>
    /// Services of the current request, for the views.
    /// </summary>
    public static class ViewContextExtensions
    {
        public static TService GetService<TService>(this ViewContext viewContext)
        {
            return viewContext.HttpContext.RequestServices.GetService<TService>();
        }
    }
}
