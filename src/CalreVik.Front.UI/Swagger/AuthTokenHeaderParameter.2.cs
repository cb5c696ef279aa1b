/*
 * Swagger operation filter that adds two required string headers, ApiTokenName and ApiToken, to
 * every documented operation. Because it is registered for all operations, the UI asks for both
 * values on each call.
 */
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Swagger
{
    /// <summary>
    /// Adds aditional tokens parameters to set pipeline filters
    /// </summary>
    public class AuthTokenHeaderParameter : IOperationFilter
    {
        /// <summary>
        /// Apply parameters to the operation
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="context"></param>
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            // Operations declaring no parameters may have a null list, so one is created before
            // adding.
            if (operation.Parameters == null)
            {
                operation.Parameters = new List<OpenApiParameter>();
            }

            // Appended after any parameters the action declares itself, so the token headers
            // appear last.
            operation.Parameters.Add(new OpenApiParameter()
            {
                Name = "ApiTokenName",
                In = ParameterLocation.Header,
                Description = "Token Name",
                Required = true,
                Schema = new OpenApiSchema()
                {
                    Type = "string"
                }
            });

            operation.Parameters.Add(new OpenApiParameter()
            {
                Name = "ApiToken",
                In = ParameterLocation.Header,
                Description = "Token value",
                Required = true,
                Schema = new OpenApiSchema()
                {
                    Type = "string"
                }
            });
        }
    }
}
