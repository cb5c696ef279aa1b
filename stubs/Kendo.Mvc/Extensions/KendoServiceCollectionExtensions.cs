// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
namespace Microsoft.Extensions.DependencyInjection
{
    public static class KendoServiceCollectionExtensions
    {
        /// <summary>
        /// The stand-in's widgets read what they need (URL helper, view context) from the HtmlHelper
        /// they are created from, and the DataSourceRequest binder is named by its attribute,
        /// so there is nothing further to register.
        /// </summary>
        public static IServiceCollection AddKendo(this IServiceCollection services)
        {
            return services;
        }
    }
}
