/*
 * Wires the web API. ConfigureServices binds settings, sets up controllers with Newtonsoft JSON,
 * Swagger and JWT bearer authentication, then copies everything into an Autofac container whose
 * provider replaces the default one. Configure builds the request pipeline, hooks start and stop
 * callbacks and, when configured, sets a process-wide default proxy for HttpClient. The container
 * is kept in ApplicationContainer and handed to DependencyLocator. The lifetime callbacks resolve
 * IConnectivityService from it, so they depend on ConfigureServices having run first, which the
 * host does before calling Configure.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;

using CalreVik.Connectivity.Api.DependencyInjection;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services;
using CalreVik.Connectivity.Api.Swagger;
using CalreVik.Connectivity.Core.DependencyInjection;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.DependencyInjection.Diagnostics;
using CalreVik.Framework.FileSystem.DependencyInjection;
using CalreVik.Framework.Logging.DependencyInjection;
using CalreVik.Framework.SettingsFile;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NLog;
using System.Text;

using CalreVik.Connectivity.Api.Settings;
using System.Net;
using System.Net.Http;
using System;
using Autofac.Builder;

namespace CalreVik.Connectivity.Api
{

    public class Startup
    {
        public Startup(IConfiguration configuration, IWebHostEnvironment environment)
        {
            Configuration = configuration;
            _environment = environment;
        }
        
        /// <summary>
        /// Set once in SetupAutofacSupport and disposed in OnApplicationStopped.
        /// </summary>
        public IContainer ApplicationContainer { get; private set; }

        public IConfiguration Configuration { get; }

        private readonly IWebHostEnvironment _environment;

        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();


        // This method gets called by the runtime. Use this method to add services to the container.
        public IServiceProvider ConfigureServices(IServiceCollection services)
        {

            Logger.Info("Configuring services");

            // Binds the whole configuration root to ApplicationConfigurationObject for options
            // consumers.
            services.Configure<ApplicationConfigurationObject>(Configuration);
            services.Configure<JavaProxyConnectorSettings>(options => {
                Configuration.GetSection("JavaProxyConnectorSettings").Bind(options);
                }
            );

            services.AddControllers().AddNewtonsoftJson(options => {
                options.SerializerSettings.Converters.Add(new StringEnumConverter());
                options.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                // Enums are written as names and null members are omitted. A repeated object is
                // written once with $id and referenced afterwards with $ref.
                options.SerializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
                options.SerializerSettings.TypeNameHandling = TypeNameHandling.None;
                options.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            });

            SwaggerSetup.ConfigureService(services);

            services.Configure<TokenManagement>(Configuration.GetSection("tokenManagement"));
            // Read eagerly because the key is needed right away. Startup needs a tokenManagement
            // section with a Secret, whose ASCII bytes form the symmetric signing key, with
            // non-ASCII characters becoming '?'.
            var tokenManagement = Configuration.GetSection("tokenManagement").Get<TokenManagement>();
            var secret = Encoding.ASCII.GetBytes(tokenManagement.Secret);

            //JavaProxySettings
            var javaProxySettings = new JavaProxySettings();
            // Bound once into a fixed instance, so a later configuration reload does not change
            // it.
            Configuration.GetSection(nameof(JavaProxySettings)).Bind(javaProxySettings);
            services.AddSingleton<JavaProxySettings>(javaProxySettings);

            //Memory
            var memoryProxySettings = new MemorySettings();
            // Same one-time binding as the proxy settings above.
            Configuration.GetSection(nameof(MemorySettings)).Bind(memoryProxySettings);
            services.AddSingleton<MemorySettings>(memoryProxySettings);

            //jwt configuration
            services.AddAuthentication(x =>
                {
                    x.DefaultAuthenticateScheme = "Bearer";
                    x.DefaultChallengeScheme = "Bearer";
                })
                .AddJwtBearer(x =>
                {
                    x.RequireHttpsMetadata = false;
                    x.SaveToken = true;
                    // Tokens must be signed with the shared secret. Issuer and audience are not
                    // checked, and lifetime keeps its default validation.
                    x.TokenValidationParameters = new TokenValidationParameters
                    {
                        ValidateIssuerSigningKey = true,
                        IssuerSigningKey = new SymmetricSecurityKey(secret),
                        ValidateIssuer = false,
                        ValidateAudience = false,
                    };
                });


            // The returned Autofac provider becomes the application's service provider.
            return SetupAutofacSupport(services);
        }        

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {

            // Both branches route unhandled exceptions to /error. Only development exposes
            // Swagger, and only other environments send HSTS headers.
            if(env.IsDevelopment())
            {
                app.UseExceptionHandler("/error");
                SwaggerSetup.Configure(app);

                Logger.Info("Is Development Version");
            }
            else
            {
                app.UseHsts();
                app.UseExceptionHandler("/error");
                Logger.Info("Is Production or Staging Version");
            }

            app.UseHttpsRedirection();

            app.UseCors(x => x.AllowAnyOrigin().AllowAnyMethod().AllowAnyHeader());
            app.UseAuthentication();
            // UseAuthorization sits between UseRouting and UseEndpoints so it can read the matched
            // endpoint's metadata.
            app.UseRouting();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
            });

            // Callbacks run after the server starts and after it stops; both rely on
            // ApplicationContainer being built.
            var applicationLifeTime = app.ApplicationServices.GetService<Microsoft.Extensions.Hosting.IHostApplicationLifetime>();
            applicationLifeTime.ApplicationStarted.Register(OnApplicationStarted);
            applicationLifeTime.ApplicationStopped.Register(OnApplicationStopped);

            var proxyNetwork = ConfigurationParameter.GetConnectivityProxy();
            if (proxyNetwork != null && proxyNetwork.AlwaysUseProxy)
            {
                WebProxy webProxy = null;
                // A full Url wins over Host and Port. Example: Host set, Port 0 and UseHttps true
                // gives a proxy on that host at port 443; with UseHttps false, port 80.
                if (!string.IsNullOrEmpty(proxyNetwork.Url))
                {
                    webProxy = new WebProxy(proxyNetwork.Url);
                }
                else if (!string.IsNullOrEmpty(proxyNetwork.Host))
                {
                    if (proxyNetwork.Port == 0)
                    {
                        if (proxyNetwork.UseHttps)
                        {
                            proxyNetwork.Port = 443;
                        }
                        else
                        {
                            proxyNetwork.Port = 80;
                        }
                    }

                    webProxy = new WebProxy(proxyNetwork.Host, proxyNetwork.Port);
                }

                if (!string.IsNullOrEmpty(proxyNetwork.User))
                {
                    webProxy.Credentials = new NetworkCredential(proxyNetwork.User, proxyNetwork.Password);
                }

                // Becomes the default for every HttpClient in the process that does not set its
                // own proxy.
                HttpClient.DefaultProxy = webProxy;
            }

        }

        private IServiceProvider SetupAutofacSupport(IServiceCollection services)
        {
            Logger.Info("Configuring autofac support");

            services.AddAutofac(); //needed for Autofac to provide services to IoC

            //Here we register our services and their lifecylce
            var builder = new ContainerBuilder();
            // The content root is read when the instance is first resolved, and that one instance
            // is shared.
            builder.Register(c => new ApiSettings { CurrentContentPath = _environment.ContentRootPath }).As<IApiSettings>().SingleInstance();
            builder.RegisterModule<LogResolveRequestsModule>();
            builder.RegisterModule<LoggingConfigurationModule>();
            builder.RegisterModule<FileSystemOperationsModule>();
            builder.RegisterModule<ApiModule>();
            builder.RegisterModule<ConnectivityCoreModule>();
            builder.RegisterModule<CryptographyModule>();
            builder.RegisterModule<CommandExecutionModule>();

            // Populate runs after the modules, so for a service also registered by a module, the
            // registration added here is the one resolved by default.
            builder.Populate(services);

            ApplicationContainer = builder.Build();
            DependencyLocator.SetContainer(ApplicationContainer); //We pass the container to let us access the IoC in the rest of the application
            return new AutofacServiceProvider(ApplicationContainer); // The rest of the application will use autofac
        }

        /// <summary>
        /// The scope only bounds the resolve; IConnectivityService is registered as a single
        /// instance, so the shared service object comes back.
        /// </summary>
        private void OnApplicationStarted()
        {
            //Begin a lifetime scope
            using (var scope = ApplicationContainer.BeginLifetimeScope())
            {
                //Get the service
                var service = scope.Resolve<IConnectivityService>();

                service.SetConnectivitiesStayedOnGoingToError();
            }
        }

        private void OnApplicationStopped()
        {
            Logger.Info("Application shutdown");

            using (var scope = ApplicationContainer.BeginLifetimeScope())
            {
                //Get the service
                var service = scope.Resolve<IConnectivityService>();

                //abort connectivity actions
                service.AbortAllConnectivities();
            }

            // Disposal follows the abort, because resolving from a disposed container throws; it
            // also disposes the singletons the container created.
            ApplicationContainer.Dispose();


            // Ensure to flush and stop internal timers/threads before application-exit (Avoid segmentation fault on Linux)
            LogManager.Flush();
        }
    }
}
