/*
 * Registers API versioning and its API explorer as an extension on the service collection.
 * Requests that name no version are served as version 1.0. The version is read only from a URL
 * path segment, and supported versions are reported back to clients.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Versioning;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace CalreVik.Front.UI.ApiVersioning
{
    public static class ApiVersioningSetup
    {
        public static IServiceCollection ConfigureService(this IServiceCollection services)
        {
            if (services == null)
                throw new ArgumentNullException(nameof(services));
            
            IServiceCollection builder = services
                                            .AddApiVersioning(option =>
                                            {
                                                option.AssumeDefaultVersionWhenUnspecified = true;
                                                option.DefaultApiVersion = new ApiVersion(1, 0);
                                                option.ReportApiVersions = true;
                                                // Combine wraps a single reader here, so a version
                                                // given in a query string or header is not read.
                                                option.ApiVersionReader = ApiVersionReader.Combine(new UrlSegmentApiVersionReader());
                                            })
                                                .AddVersionedApiExplorer(option =>
                                                {
                                                    // The quotes make the v a literal, so explorer
                                                    // groups are named v followed by the formatted
                                                    // version.
                                                    option.GroupNameFormat = "'v'VVV";
                                                    // Explored routes show the actual version in place
                                                    // of the version route parameter.
                                                    option.SubstituteApiVersionInUrl = true;
                                                });

            return services;
        }

        public static IApplicationBuilder UseApiVersionningSwaggerGen(this IApplicationBuilder app)
        {
            return app;
        }
    }
}
