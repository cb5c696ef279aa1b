/*
 * Adds two required string header parameters, ApiTokenName and ApiToken, to each operation in the
 * generated Swagger documentation. Operations of controllers whose name starts with Versioning or
 * Health are skipped. Only the documentation changes; nothing here checks these headers on
 * incoming requests.
 */
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Swagger
{
  /// <summary>
  /// Add auth token header as a swagger filter
  /// </summary>
  public class AuthTokenHeaderParameter : IOperationFilter
  {
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
      // ControllerName omits the "Controller" suffix, so HealthController gives "Health".
      var controllerName = (context.ApiDescription.ActionDescriptor as ControllerActionDescriptor)?.ControllerName;
      if (
          controllerName.StartsWith("Versioning") ||
          controllerName.StartsWith("Health")
        )
      {
        return;
      }
      // An operation with no parameters may carry a null list, so one is created before adding.
      if (operation.Parameters == null)
      {
        operation.Parameters = new List<OpenApiParameter>();
      }

      operation.Parameters.Add(new OpenApiParameter
      {
        Name = "ApiTokenName",
        In = ParameterLocation.Header,
        Description = "Token Name",
        Required = true,
        Schema = new OpenApiSchema
        {
          Type = "string"
        }
      });

      operation.Parameters.Add(new OpenApiParameter
      {
        Name = "ApiToken",
        In = ParameterLocation.Header,
        Description = "Token value",
        Required = true,
        Schema = new OpenApiSchema
        {
          Type = "string"
        }
      });
    }
  }
}
