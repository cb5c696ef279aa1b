/*
 * Options configurator that creates one Swagger document per API version. When SwaggerGenOptions
 * are built, each version description from the injected provider becomes a document keyed by its
 * group name. Because ApiSwaggerSetup registers it through ConfigureOptions, the provider comes
 * from the container.
 */
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace CalreVik.Front.UI.Swagger
{
    /// <summary>
    /// Configures Swagger
    /// </summary>
    public class ConfigureSwaggerOptions : IConfigureNamedOptions<SwaggerGenOptions>
    {
        private readonly IApiVersionDescriptionProvider provider;

        /// <summary>
        /// Initializes an instance of <see cref="ConfigureSwaggerOptions"/>.
        /// </summary>
        /// <param name="provider">The <see cref="IApiVersionDescriptionProvider">provider</see> used to generate Swagger documents.</param>
        public ConfigureSwaggerOptions(IApiVersionDescriptionProvider provider)
        {
            this.provider = provider;
        }

        /// <inheritdoc />
        public void Configure(SwaggerGenOptions options)
        {
            foreach (var description in provider.ApiVersionDescriptions)
            {
                // The group name is the document key and must match the
                // /swagger/{group}/swagger.json paths the UI lists.
                options.SwaggerDoc(description.GroupName, CreateVersionInfo(description));
            }
        }

        /// <inheritdoc />
        public void Configure(string name, SwaggerGenOptions options)
        {
            // The name is ignored, so named and unnamed options get the same documents.
            Configure(options);
        }

        private OpenApiInfo CreateVersionInfo(
            ApiVersionDescription description)
        {
            var info = new OpenApiInfo()
            {
                Title = "CalreVik API",
                Version = description.ApiVersion.ToString(),
                Description = "An ASP.NET Core Web API for managing CalreVik items"
            };

            if (description.IsDeprecated)
            {
                // A deprecated version keeps the base text with a suffix, e.g. "...managing
                // CalreVik items - This version has been deprecated."
                info.Description += " - This version has been deprecated.";
            }

            return info;
        }
    }
}
