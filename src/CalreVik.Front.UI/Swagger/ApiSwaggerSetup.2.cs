/*
 * Static helpers that set up Swagger in two steps. ConfigureService registers document generation,
 * the per-version documents from ConfigureSwaggerOptions, and the controller convention that
 * decides which actions are documented. Configure then serves the generated JSON and the UI on the
 * app. The service step must come first, because the UI endpoints point at documents that only it
 * produces.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CalreVik.Front.UI.Swagger
{
    /// <summary>
    /// Provides methods for configuring Swagger on the app and service
    /// </summary>
    public static class ApiSwaggerSetup
    {
        /// <summary>
        /// Configures the Swagger UI on the app.
        /// </summary>
        /// <param name="app"></param>
        /// <param name="provider"></param>
        public static void Configure(
            IApplicationBuilder app,
            IApiVersionDescriptionProvider provider)
        {
            app.UseSwagger();
            app.UseSwaggerUI(c =>
            {
                // Versions are listed in the reverse of the provider's order. Each endpoint path
                // uses the group name, the same key ConfigureSwaggerOptions gives each document;
                // for example, group v2 gives /swagger/v2/swagger.json, labelled V2.
                foreach (var description in provider.ApiVersionDescriptions.Reverse())
                {
                    var append = description.IsDeprecated ? " [DEPRECATED]" : "";
                    c.SwaggerEndpoint(
                        $"/swagger/{description.GroupName}/swagger.json",
                        $"{description.GroupName.ToUpperInvariant()}{append}");
                }

                // The UI is served under /api/doc instead of the default swagger prefix.
                c.RoutePrefix = "api/doc";
            });
        }

        /// <summary>
        /// Configures swagger generation on the service.
        /// </summary>
        /// <param name="services"></param>
        public static void ConfigureService(
            IServiceCollection services)
        {
            services.AddSwaggerGen(options =>
            {
                var basePath = AppContext.BaseDirectory;
                var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // The XML documentation file is expected next to the binaries and named after this
                // assembly.
                var fileName = Path.Combine(basePath, assemblyName + ".xml");
                //Controllers & DTOs
                options.IncludeXmlComments(fileName, false);

                //Add token parameters for ApiTokenControllerFilter 
                options.OperationFilter<AuthTokenHeaderParameter>();
                options.SchemaFilter<EnumSchemaFilter>();

            });
                


            services.ConfigureOptions<ConfigureSwaggerOptions>();
            services.AddControllers(c =>
            {
                 // Runs on every action and sets its ApiExplorer visibility, which controls
                 // whether Swagger documents it.
                 c.Conventions.Add(new WhitelistControllersConvention());
            }).ConfigureApiBehaviorOptions(options =>
            {
                // Client error status results are not turned into ProblemDetails bodies.
                options.SuppressMapClientErrors = true;
            });
        }
    }
}
