/*
 * Sets up the web application in the order ASP.NET Core calls it: ConfigureServices registers
 * framework services, ConfigureContainer adds the Autofac modules, and Configure builds the
 * request pipeline. Configuration picks one authentication scheme: AzureAd first, then ADFS, then
 * OpenID, otherwise local cookies. The same flags decide whether a global filter makes every MVC
 * action require an authenticated user. The hosting environment decides how stylesheets are
 * bundled: one bundle per file in Development, two combined bundles otherwise. The built container
 * is captured by a build callback and disposed when the application stops.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.Api.Cache;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.RedirectFilter;
using CalreVik.Front.UI.ApiVersioning;
using CalreVik.Front.UI.Areas.Documentation.Models;
using CalreVik.Front.UI.AuthenticationStartup;
using CalreVik.Front.UI.ControllerModelConvention;
using CalreVik.Front.UI.DependencyInjection;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Front.UI.Swagger;
using CalreVik.Framework.SettingsFile;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Authentication.WsFederation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Authorization;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Identity.Web;
using Microsoft.Identity.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using static CalreVik.Front.UI.AuthenticationStartup.AuthenticationSectionConsts;

namespace CalreVik.Front.UI
{
  public class Startup
  {
    /// <summary>
    /// Logger
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Application environment
    /// </summary>
    private IWebHostEnvironment CurrentEnvironment { get; set; }

    /// <summary>
    /// Configuration builder to access appsetting.json
    /// </summary>
    public IConfiguration Configuration { get; }
    /// <summary>
    /// Null until the build callback registered in ConfigureContainer runs. OnApplicationStopped
    /// disposes it, which also releases the disposable instances the container tracks.
    /// </summary>
    public IContainer ApplicationContainer { get; private set; }


    /// <summary>
    /// Consctructor
    /// </summary>
    /// <param name="configuration"></param>
    public Startup(IConfiguration configuration, IWebHostEnvironment env)
    {
      Configuration = configuration;
      // Kept because ConfigureServices reads IsDevelopment from it and overwrites its WebRootPath
      // before scanning the less folder.
      CurrentEnvironment = env;
    }


    // This method gets called by the runtime. Use this method to add services to the container.
    /// <summary>
    /// Configure services, such as dependance injection
    /// Called by runtime
    /// </summary>
    /// <param name="services"></param>
    public void ConfigureServices(IServiceCollection services)
    {
      Logger.Info("Configuring services");
      // Singleton accessor that the scoped IUrlHelper factory below reads the current action
      // context from.
      services.AddSingleton<IActionContextAccessor, ActionContextAccessor>();
      services.AddSingleton<CalreVik.Framework.Net.GenericHttpClient.IHttpClientProvider, CalreVik.Framework.Net.GenericHttpClient.DefaultHttpClientProvider>();
      // Each scope builds its IUrlHelper from the action context the accessor holds when the
      // helper is first resolved in that scope.
      services.AddScoped(x =>
      {
        var actionContext = x.GetService<IActionContextAccessor>().ActionContext;
        var factory = x.GetRequiredService<IUrlHelperFactory>();
        return factory.GetUrlHelper(actionContext);
      });


      services.Configure<FormOptions>(options => //this is done only for records importing (choice list) will diser when load large files
      {
        // Allows form posts of up to 100000 values, each up to 1024*1024*100 = 104857600 bytes.
        options.ValueCountLimit = 100000;
        options.ValueLengthLimit = 1024 * 1024 * 100; // 100 Mo
      });

      services.Configure<CookiePolicyOptions>(options =>
      {
        options.CheckConsentNeeded = context => true;
        options.MinimumSameSitePolicy = SameSiteMode.None;
      });


      // Each flag is true only if its section exists and its ActiveProperty key reads as true. If
      // several are true, the first in the order AzureAd, ADFS, OpenID wins. With none, the local
      // cookie scheme from AddDefaultAuthenticationService is used.
      bool isAzureADAuthentication = IsAuthenticationActive(AuthenticationSectionConsts.AzureAd);
      var isADFSAuthentication = IsAuthenticationActive(AuthenticationSectionConsts.ADFS);
      bool isOpenIDAuthentication = IsAuthenticationActive(AuthenticationSectionConsts.OpenID);
      if (isAzureADAuthentication)
      {
        AzureADAuthenticationStartup.ConfigureServices(services, Configuration);
      }
      else if (isADFSAuthentication)
      {
        AdfsAuthenticationStartup.ConfigureServices(services, Configuration);
      }
      else if (isOpenIDAuthentication)
      {
        OpenIDAuthenticationStartup.ConfigureServices(services, Configuration);
      }
      else
      {
        AddDefaultAuthenticationService(services);
      }

      Console.WriteLine("CreatePowerBISetting");
      // Registered as a factory, so the settings are bound on first resolve and that one instance
      // is then shared.
      services.AddSingleton<PowerBISettings>(serviceProvider => CreatePowerBISetting(serviceProvider));


      // Adds MVC with global filters and conventions. It then adds Newtonsoft JSON with
      // DefaultNamingStrategy, so property names keep their declared casing instead of camelCase.
      // Last come session-backed TempData and the Identity Web UI.
      services.AddControllersWithViews(o =>
      {
        // Added for every action, whatever authentication mode is active.
        o.Filters.Add<TabIdRedirectFilter>();

        // Only AzureAd and ADFS get a global policy demanding an authenticated user through the
        // cookie or the external scheme. OpenID and the default cookie setup add no global
        // authorize filter here.
        if (isAzureADAuthentication)
        {
          //Forbide external user to request application routes
          var policy = new AuthorizationPolicyBuilder(CookieAuthenticationDefaults.AuthenticationScheme,
                OpenIdConnectDefaults.AuthenticationScheme)
                .RequireAuthenticatedUser()
                .Build();
          o.Filters.Add(new AuthorizeFilter(policy));
        }
        else if (isADFSAuthentication)
        {
          //Forbide external user to request application routes
          var policy = new AuthorizationPolicyBuilder(CookieAuthenticationDefaults.AuthenticationScheme,
                WsFederationDefaults.AuthenticationScheme)
                .RequireAuthenticatedUser()
                .Build();
          o.Filters.Add(new AuthorizeFilter(policy));
        }
        // Added regardless of authentication mode.
        o.Conventions.Add(new AddLicenceControllerConvention());
       }).AddNewtonsoftJson(o =>
        {
         //https://stackoverflow.com/questions/43604926/how-to-configure-camelcasepropertynames-only-for-web-api
         o.SerializerSettings.ContractResolver = new DefaultContractResolver()
         {
           NamingStrategy = new DefaultNamingStrategy()
         };
       })
       .AddSessionStateTempDataProvider()
       .AddMicrosoftIdentityUI();


      // Decides which of the two bundle branches below is used.
      var isDevelopment = CurrentEnvironment.IsDevelopment();
      // Read only for logging; the branch choice uses isDevelopment instead.
      var environmentName = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT");
      Logger.Info($"{isDevelopment}isDevelopment var content");
      Logger.Info($"{environmentName}environmentName var content");
      services.AddWebOptimizer(pipeline =>
      {
        // The theme bundle is registered in every environment: the less file at LessDefaultPath
        // compiles and minifies to the same name under CssDefaultPath.
        string lessPath = "/" + UIPathsConsts.LessDefaultPath + "/calrevikLiveTheme.less";
        string cssPath = "/" + UIPathsConsts.CssDefaultPath + "/calrevikLiveTheme.css";
        pipeline.AddLessBundle(cssPath, lessPath).CompileLess().MinifyCss();

        //Handle login page and forgotten password page
        CurrentEnvironment.WebRootPath = "wwwroot/";
        // WebRootPath has just been set to the relative "wwwroot/", so these paths, and the file
        // scan below, resolve against the process's current directory.
        var directoryLessPathNotAuthend = Path.Combine(CurrentEnvironment.WebRootPath, UIPathsConsts.LessDefaultPath);
        var directoryCssPathNotAuthend = Path.Combine(CurrentEnvironment.WebRootPath, UIPathsConsts.CssDefaultPath);

        // Lists every .less file under the less folder, subfolders included. Directory.GetFiles
        // throws DirectoryNotFoundException if that folder is absent.
        var filesNotAuthend = Directory.GetFiles(directoryLessPathNotAuthend, "*.less", SearchOption.AllDirectories);
        var filestmp = filesNotAuthend;
        // Any null entry becomes an empty string. Only the Development branch reads this list.
        List<string> filesNotAuthendList = filestmp.Select(f => f ?? "").ToList();

        List<string> allCssFiles = new List<string>();
        List<string> allLessPath = new List<string>();
        // Outside Development, fixed lists of less files are compiled into two combined
        // stylesheets. Pages for signed-in users load one, and pages shown before login load the
        // other.
        if (!isDevelopment)
        {
          Logger.Info("compile less bundle for production or staging");
          #region Bundle des styles globaux
          //Add bundle
          string[] prodLessPath = new string[]
          {
                  //Style global
                  "/less/Kendo/Theme/calrevik-theme-override.less",
                  //Pages GLOBAL
                  "/less/Pages/Global/site.less",
                  "/less/Pages/Global/custom.less",
                  "/less/Pages/Global/scroller.less",
                  "/less/Pages/Global/filterMenu.less",
                  "/less/Pages/Global/metadataPreview.less",
                  "/less/Pages/Global/connectivity.less",
                  "/less/Pages/Global/diagram.less",

                  //Page search
                  "/less/Pages/Search/splitter.less",

                  //Layout
                  "/less/Layout/sidemenu.less",
                  "/less/Layout/headerDetails.less",

                  //Components
                  "/less/Components/buttons.less",
                  "/less/Components/grid.less",
                  "/less/Components/popin.less",
                  "/less/Components/positionSelector.less",

                  "/less/Layout/header.less",
                  "/less/Components/comments.less",
                  "/less/Components/timeline.less",
                  "/less/Components/spinner.less",
                  "/less/Components/autoComplete.less",
                  "/less/Components/tasks.less",
                  "/less/Components/reorderManagement.less",
                  "/less/Components/widget.less",
                  "/less/Components/icons.less",
                  "/less/Components/notifications.less",
                  "/less/Layout/fonts.less",
          };
          // Every global style is compiled into the single stylesheet css/Prod/allcustom.min.css,
          // with sources in array order.
          pipeline.AddLessBundle("css/Prod/allcustom.min.css", prodLessPath);
          #endregion


          #region Bundle des styles non authentifiés
          // A smaller set for login, password and registration pages. It reuses only the global,
          // layout and component files those pages need.
          string[] noAuthLessPath = new string[]
          {
                  //Page Global
                  "/less/Pages/Global/site.less",
                  "/less/Pages/Global/custom.less",
                  "/less/Layout/sidemenu.less",

                  //Authentification
                  "/less/Pages/loginAndRequestPassword.less",
                  "/less/Pages/initPassword.less",
                  "/less/Pages/Register.less",

                  //Components
                  "/less/Components/buttons.less",
                  "/less/Components/comments.less",
                  "/less/Components/notifications.less",
                  "/less/Components/timeline.less",
                  "/less/Components/tasks.less",
                  "/less/Components/widget.less",
                  "/less/Layout/fonts.less",
          };
          pipeline.AddLessBundle("css/Prod/allcustomnonauthenticated.min.css", noAuthLessPath);
          #endregion
        }
        else
        {
          Logger.Info("compile less bundle for dev");
          //Generate notAuthView 
          filesNotAuthendList.ForEach(lessFileName =>
          {
            // Turns a scanned path into a site-relative URL. For example,
            // wwwroot/less\Pages\site.less loses "wwwroot" and its backslashes and becomes
            // /less/Pages/site.less.
            lessFileName = lessFileName.Replace("wwwroot", "").Replace(@"\", "/");
            // Continuing the example, "/less" becomes "css" and the extension becomes ".css",
            // giving css/Pages/site.css with no leading slash.
            string cssFileName = lessFileName.Replace("wwwroot", "").Replace(@"\", "/").Replace("/less", "css").Replace(".less", ".css");
            allCssFiles.Add(cssFileName);
            allLessPath.Add(lessFileName);
            // Each less file becomes its own bundle, compiled on request from that one source.
            pipeline.AddLessBundle(cssFileName, lessFileName).CompileLess();
          });
        }
      },
      // The theme's .less files are empty here, and WebOptimizer answers a bundle with no content 404 unless it may be empty.
      options => options.AllowEmptyBundle = true);
      // Binds the whole configuration root, not a section, to ApplicationConfigurationObject
      // options.
      services.Configure<Framework.SettingsFile.ApplicationConfigurationObject>(Configuration);


      services.AddSession(options =>
      {
        // A session idle for 60 minutes is dropped. Its cookie is secure only when the request is
        // HTTPS, and scripts cannot read it.
        options.IdleTimeout = TimeSpan.FromMinutes(60);
        options.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
        options.Cookie.HttpOnly = true;
      });

      services.AddKendo();

      // The policy is applied by name in Configure. It admits any origin, method and header, and
      // exposes the X-Tab-Id response header to browser scripts.
      services.AddCors(options =>
      {
        options.AddPolicy("CorsPolicy", builder => builder.AllowAnyOrigin()
            .AllowAnyMethod()
            .AllowAnyHeader()
            .WithExposedHeaders("X-Tab-Id"));
      });



      // Configure later receives IApiVersionDescriptionProvider, and ApiSwaggerSetup uses its
      // descriptions to emit one Swagger document per API version.
      ApiVersioningSetup.ConfigureService(services);
      ApiSwaggerSetup.ConfigureService(services);

      // One cache service per request scope, over the process-wide memory cache registered next.
      services.AddScoped<IApiCacheService, ApiCacheService>();
      services.AddMemoryCache();

    }

    /// <summary>
    /// Returns false when the section is absent. Otherwise it reads ActiveProperty as a bool, so a
    /// missing key also gives false.
    /// </summary>
    private bool IsAuthenticationActive(string typeAuthentication)
    {
      bool isAuthentication = false;
      if (Configuration.GetSection(typeAuthentication).Exists())
        isAuthentication = Configuration.GetSection(typeAuthentication).GetValue<bool>(ActiveProperty);
      return isAuthentication;
    }

    /// <summary>
    /// Local cookie sign-in used when no external provider is active. Unauthenticated users are
    /// sent to /Account/LogIn and forbidden ones to /Errors/RightError.
    /// </summary>
    private static void AddDefaultAuthenticationService(IServiceCollection services)
    {
      services.AddAuthentication(options =>
      {
        options.DefaultScheme = CookieAuthenticationDefaults.AuthenticationScheme;
      })
            .AddCookie(options =>
            {
              options.Cookie.Name = UICookiesConsts.AuthenticationCookie;
              options.LoginPath = new PathString("/Account/LogIn");
              options.LogoutPath = new PathString("/Account/SignOut");
              options.AccessDeniedPath = new PathString("/Errors/RightError");
              options.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
              options.Cookie.HttpOnly = true;
              // With sliding expiration, the 60-minute cookie is reissued once more than half its
              // lifetime has passed. For example, a request at minute 40 extends it to 60 minutes
              // from then.
              options.SlidingExpiration = true;
              options.ExpireTimeSpan = System.TimeSpan.FromMinutes(60);
            });
    }

    private PowerBISettings CreatePowerBISetting(IServiceProvider serviceProvider)
    {
      Console.WriteLine("CreatePowerBISetting");
      var configuration = serviceProvider.GetRequiredService<IConfiguration>();
      // If no "PowerBI" section exists, Get returns null rather than an empty settings object.
      var powerBISettings = configuration.GetSection("PowerBI").Get<PowerBISettings>();
      return powerBISettings;
    }

    private Task OnSecurityTokenValidated(Microsoft.AspNetCore.Authentication.WsFederation.SecurityTokenValidatedContext arg)
    {
      return Task.CompletedTask;
    }

    private Task OnSecurityTokenReceived(Microsoft.AspNetCore.Authentication.WsFederation.SecurityTokenReceivedContext arg)
    {
      return Task.CompletedTask;
    }

    private Task OnMessageReceived(Microsoft.AspNetCore.Authentication.WsFederation.MessageReceivedContext arg)
    {
      return Task.CompletedTask;
    }

    private Task OnRedirectToIdentityProvider(Microsoft.AspNetCore.Authentication.WsFederation.RedirectContext arg)
    {
      return Task.CompletedTask;
    }

    /// <summary>
    /// Configure autofac container
    /// Called by runtime
    /// </summary>
    /// <param name="builder"></param>
    public void ConfigureContainer(ContainerBuilder builder)
    {
      // The runtime calls this after ConfigureServices, because the host uses the Autofac service
      // provider.
      Logger.Info("Configuring autofac container");
      //autofac
      builder.RegisterModule<UIRegistrationsModule>();
      // Resolvable as its own concrete type, with no interface.
      builder.RegisterType<UriGenerator>();
      // The container itself (the service provider's root is a lifetime scope of it).
      builder.RegisterBuildCallback(scope => ApplicationContainer = (IContainer)scope);
    }

    /// <summary>
    /// Configure the HTTP request pipeline
    /// Called by runtime
    /// </summary>
    public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IHostApplicationLifetime lifetime,
      Microsoft.AspNetCore.Mvc.ApiExplorer.IApiVersionDescriptionProvider provider)
    {
      Logger.Info("Configuring application");
      // Ties disposal of the captured container to host shutdown.
      lifetime.ApplicationStopped.Register(OnApplicationStopped);
      // Runs' logs fetched from the agents go where the run detail's download reads them.
      app.ApplicationServices.GetRequiredService<CalreVik.BLL.Services.Scheduling.Execution.Utils.IScheduleSettings>().ConnectivityExecutionLogsPath =
        Path.Combine(app.ApplicationServices.GetRequiredService<CalreVik.Front.BLL.MVC.IWebsiteHostingHelper>().GetWebRootPath(), UIPathsConsts.ConnectivityExecutionLogsPath);

      // Development shows full exception pages. Other environments re-execute the request at
      // /Errors/Error.
      if (env.IsDevelopment())
      {
        app.UseDeveloperExceptionPage();
      }
      else
      {
        app.UseExceptionHandler("/Errors/Error");
      }

      // Comes before static files, so bundle routes are answered from the WebOptimizer pipeline
      // before the static file middleware looks on disk.
      app.UseWebOptimizer();
      app.UseStaticFiles();
      // Routing runs before CORS, session, authentication and authorization so they see the
      // selected endpoint. Authentication must precede authorization so HttpContext.User is set
      // when policies are checked.
      app.UseRouting();
      app.UseCors("CorsPolicy");
      app.UseSession();
      app.UseAuthentication();
      app.UseAuthorization();
      // Runs after authentication and authorization, so HttpContext.User is already populated when
      // it executes.
      app.UseMiddleware<CalreVik.Front.BLL.Middleware.NavigationHistoryMiddleware>();

      // Adds the Swagger JSON and UI middleware after the rest of the pipeline is set up.
      ApiSwaggerSetup.Configure(app, provider);

      app.UseEndpoints(endpoints =>
      {
        // The area route is tried first. A URL whose first segment names an existing area, such as
        // /Documentation/Home/Index, is routed into that area; anything else falls to the default
        // route.
        endpoints.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
        endpoints.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
      });
    }

    /// <summary>
    /// Runs once when the host stops. It depends on ApplicationContainer having been set by the
    /// build callback.
    /// </summary>
    public void OnApplicationStopped()
    {
      Logger.Info($"Application shutdown");
      ApplicationContainer.Dispose();
    }
  }


  //Public class for accession of TelerikLicense.cs
  //https://www.telerik.com/kendo-aspnet-core-ui/documentation/general-information/product-activation/product-activation-cli
  public class TelerikLicense
  {

  }
}
