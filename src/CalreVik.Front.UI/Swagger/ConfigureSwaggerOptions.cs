/*
 * Options setup that, whenever SwaggerGenOptions are built, declares one Swagger document per API
 * version, keyed by the version's group name. Each document is titled CalreVik API, and a
 * deprecated version gets a note appended to its description.
 */
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace CalreVik.Front.UI.Swagger
{
  public class ConfigureSwaggerOptions : IConfigureNamedOptions<SwaggerGenOptions>
  {
    readonly IApiVersionDescriptionProvider provider;

    public ConfigureSwaggerOptions(
        IApiVersionDescriptionProvider provider)
    {
      this.provider = provider;
    }

    public void Configure(SwaggerGenOptions options)
    {
      foreach (var description in provider.ApiVersionDescriptions)
      {
        options.SwaggerDoc(description.GroupName, CreateVersionInfo(description));
      }
    }

    /// <summary>
    /// Named configuration ignores the name, so every instance gets the same documents.
    /// </summary>
    public void Configure(string name, SwaggerGenOptions options)
    {
      Configure(options);
    }

    OpenApiInfo CreateVersionInfo(ApiVersionDescription description)
    {
      var info = new OpenApiInfo()
      {
        Title = "CalreVik API",
        Version = description.ApiVersion.ToString(),
        Description = "An ASP.NET Core Web API for managing CalreVik items"
      };
      // A deprecated version's description ends with "... managing CalreVik items - This version
      // has been deprecated."
      if (description.IsDeprecated)
      {
        info.Description += " - This version has been deprecated.";
      }
      return info;
    }
  }
}
