/*
 * Wires Swagger for the versioned API. ConfigureService sets up document generation with XML
 * comments, header and enum filters, and one document per version. It also hides every controller
 * outside the API area from ApiExplorer. Configure serves the JSON documents and a UI listing one
 * entry per version.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.Swagger;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CalreVik.Front.UI.Swagger
{
  public static class ApiSwaggerSetup
  {
    public static void Configure(IApplicationBuilder app, IApiVersionDescriptionProvider provider)
    {
      app.UseSwagger();
      app.UseSwaggerUI(c =>
      {
        // Reversing the descriptions lists the last one first. For example, v1 and v2 appear as V2
        // then V1.
        foreach (var description in provider.ApiVersionDescriptions.Reverse())
        {
          // A deprecated version is labelled, for example, "V1 [DEPRECATED]".
          var deprecatedLabel = description.IsDeprecated ? " [DEPRECATED]" : "";
          c.SwaggerEndpoint(
              $"/swagger/{description.GroupName}/swagger.json",
              description.GroupName.ToUpperInvariant() + deprecatedLabel);
        }
        // The UI is served at /api/doc, while the JSON documents stay at
        // /swagger/{group}/swagger.json.
        c.RoutePrefix = "api/doc";
      });
    }

    public static void ConfigureService(IServiceCollection services)
    {
      services.AddSwaggerGen(options =>
      {
        // Set the comments path for the Swagger JSON and UI.
        var xmlFile = $"{Assembly.GetExecutingAssembly().GetName().Name}.xml";
        // The XML documentation file is expected next to the binaries, named after the executing
        // assembly.
        var xmlPath = Path.Combine(AppContext.BaseDirectory, xmlFile);
        // Controller summaries are not used as tag descriptions; only action and model comments
        // are.
        options.IncludeXmlComments(xmlPath, includeControllerXmlComments: false);

        options.OperationFilter<AuthTokenHeaderParameter>();

        options.SchemaFilter<EnumSchemaFilter>();

        options.UseInlineDefinitionsForEnums();

      });

      // Adds one Swagger document per API version when SwaggerGenOptions are built.
      services.ConfigureOptions<ConfigureSwaggerOptions>();

      services.AddControllers(c =>
      {
        c.Conventions.Add(new WhitelistControllersConvention());
      })
        .ConfigureApiBehaviorOptions(options =>
        {
          // Client error results (4xx) are no longer turned into ProblemDetails response bodies.
          options.SuppressMapClientErrors = true;
        });
    }
  }
}
