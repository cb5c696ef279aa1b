/*
 * Registers Swagger document generation and serves the JSON and the UI. Startup calls
 * ConfigureService in every environment but Configure only in development. The document is named
 * v1, so the UI endpoint path /swagger/v1/swagger.json has to keep that name. The UI sends a
 * bearer header through the declared security scheme, and example bodies come from the provider
 * classes in this assembly.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.Filters;
using Swashbuckle.AspNetCore.SwaggerUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CalreVik.Connectivity.Api.Swagger
{
    public static class SwaggerSetup
    {
        public static void Configure(IApplicationBuilder app)
        {
            app.UseSwagger();
            app.UseSwaggerUI(c =>
            {
                c.SwaggerEndpoint("/swagger/v1/swagger.json", "Connectivity API V1");
                // An empty prefix serves the UI at the site root instead of under /swagger.
                c.RoutePrefix = string.Empty;
            });
        }

        public static void ConfigureService(IServiceCollection services)
        {
            services.AddSwaggerGen(c =>
            {
                c.SwaggerDoc("v1", new OpenApiInfo { Title = "Connectivity API", Version = "v1" });

                // Expects the XML documentation file named after this assembly in the output
                // directory: an assembly named X gives X.xml.
                var xmlFile = $"{Assembly.GetExecutingAssembly().GetName().Name}.xml";
                var xmlPath = Path.Combine(AppContext.BaseDirectory, xmlFile);
                c.IncludeXmlComments(xmlPath);

                // Declared as an API key in the Authorization header, so the UI sends the entered
                // text unchanged and the user types the Bearer prefix.
                c.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
                {
                    Description = "JWT Authorization header using the Bearer scheme. Example: \"Authorization: Bearer {token}\"",
                    Name = "Authorization",
                    In = ParameterLocation.Header,
                    Type = SecuritySchemeType.ApiKey,
                    Scheme = "Bearer"
                });

                // Applies the scheme with Id Bearer to every operation; the empty list means no
                // scopes.
                c.AddSecurityRequirement(new OpenApiSecurityRequirement
                {
                    {
                        new OpenApiSecurityScheme
                        {
                            Name = "Bearer",
                            In = ParameterLocation.Header,
                            Reference = new OpenApiReference
                            {
                                Id = "Bearer",
                                Type = ReferenceType.SecurityScheme
                            }
                        },
                        new List<string>()
                    }
                });

                c.ExampleFilters();
            });

            services.AddSwaggerExamplesFromAssemblyOf<DiscoverElementsRequestExample>();
        }
    }
}
