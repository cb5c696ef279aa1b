using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.ApplicationInfos;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Base.ConnectionStringResolver;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Front.UI.Areas.Technical.Models.Sessions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Hosting;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement
{
    /// <summary>
    /// This controller provides simple data management as specific controller tools operations, in a basic interface
    /// </summary>
    [Area("Technical")]
    [FeatureRequirement("Administration_Advanced")]
    public class AdministrationController : CalreVikControllerBase
    {
        #region "Private fields"

        private readonly ICacheUtils _cacheUtils;
        private readonly IConnectionStringResolver _connectionStringResolver;
        private readonly IConnectionStringParser _connectionStringParser;
        private readonly IActiveUserRightsProvider _rightsProvider;
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;

        #endregion "Private fields"

        public AdministrationController(ICacheUtils cacheUtils, IConnectionStringResolver connectionStringResolver, IConnectionStringParser connectionStringParser, IActiveUserRightsProvider rightsProvider, IPortalMenuCalculationService portalMenuCalculationService, IMetadataTypeManagementService metadataTypeManagementService)
        {
            _cacheUtils = cacheUtils;
            _connectionStringResolver = connectionStringResolver;
            _connectionStringParser = connectionStringParser;
            _rightsProvider = rightsProvider;
            _portalMenuCalculationService = portalMenuCalculationService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        /// <summary>
        /// Not in use, we load directly the cache manager.
        /// This allow in future to have a central landing point for administration actions
        /// </summary>
        /// <returns></returns>
        public IActionResult Index()
        {
            // Index has no page of its own and always redirects to the cache page.
            return RedirectToAction(nameof(this.CacheManagement));
        }

        #region "Cache management"

        [RequireAuthenticationAttribute]
        public IActionResult CacheManagement()
        {
            //Fill the view model for the base layout
            CacheViewModel model = new CacheViewModel(ContextAccessor)
            {
                ActionLabel = "CacheManagement",
                ControllerLabel = "Administration",
                AreaLabel = "Technical",
                DisplayingTagsBelowSearchBar = false
            };

            model.CacheInfo = _cacheUtils.CacheContentSummary(true);

            return View("CacheInfo", model);
        }

        /// <summary>
        /// Clear the cache, and reload the information from the database
        /// </summary>
        /// <returns></returns>
        public IActionResult ClearCache()
        {
            //Fill the view model for the base layout
            CacheViewModel model = new CacheViewModel(ContextAccessor);

            //Fix the portal menu model on all visible metadata types
            var allVisibleMetadataTypes = _metadataTypeManagementService.GetAllVisibleOnPortal();
            // Each visible metadata type must have an Id. A null Id throws here, before any menu
            // or cache is reset.
            var allVisibleMetadataTypesIds = allVisibleMetadataTypes.Select(mt => mt.Id!.Value).ToList();

            // The menu reset for visible metadata types runs before the general cache cleanup, so
            // a failure here leaves the cache untouched.
            _portalMenuCalculationService.ResetPortalMenuForMetadataTypes(allVisibleMetadataTypesIds);

            //Clean our app cache
            _cacheUtils.CleanupAll(null);
            model.Message = "The cache has been cleaned";

            // The summary is taken after cleanup, so the page shows the state the clear left
            // behind.
            model.CacheInfo = _cacheUtils.CacheContentSummary(true);

            return View("CacheInfo", model);
        }

        #endregion "Cache management"

        #region "Session management"

        [RequireAuthenticationAttribute]
        public IActionResult SessionInfos()
        {
            //Fill the view model for the base layout
            SessionsListInfoModel model = new SessionsListInfoModel(ContextAccessor)
            {
                ActionLabel = nameof(this.SessionInfos),
                ControllerLabel = nameof(AdministrationController).Replace("Controller", string.Empty),
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false
            };

            SessionInfoModel sessionInfo = new SessionInfoModel();
            // Only the session of the current request is listed, and only its keys; values are
            // never read.
            sessionInfo.SessionKey = ControllerContext.HttpContext.Session.Id;
            sessionInfo.SessionElements = ControllerContext.HttpContext.Session.Keys.Select(e => new SessionElementInfoModel { Key = e });

            model.SessionList = new List<SessionInfoModel>()
            {
                sessionInfo
            };

            return View(model);
        }

        public IActionResult ClearSession(string sessionId)
        {
            // Only the caller's own session can be cleared. Any other id throws, so this action
            // cannot touch another user's session.
            if (sessionId != ControllerContext.HttpContext.Session.Id)
                throw new NotImplementedException("Unable to manipulate sessions of other users than currently logged user's");

            ContextAccessor.ClearSession();

            return RedirectToAction(nameof(this.SessionInfos));
        }

        public IActionResult RemoveSessionKey(string sessionId, string elementKey)
        {
            // The same own-session rule as ClearSession applies; any other id throws before the
            // key is removed.
            if (sessionId != ControllerContext.HttpContext.Session.Id)
                throw new NotImplementedException("Unable to manipulate sessions of other users than currently logged user's");

            ContextAccessor.RemoveFromSession(elementKey);

            return RedirectToAction(nameof(this.SessionInfos));
        }

        #endregion "Session management"

        #region "Runtime infos management"

        /// <summary>
        /// Provides informations about the current runtime
        /// </summary>
        /// <returns></returns>
        [RequireAuthenticationAttribute]
        public IActionResult RuntimeInfos()
        {
            //Fill the view model for the base layout
            RuntimeInfosViewModel model = new RuntimeInfosViewModel(ContextAccessor)
            {
                ActionLabel = nameof(this.RuntimeInfos),
                ControllerLabel = nameof(AdministrationController).Replace("Controller", string.Empty),
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false
            };

            // The value is read straight from the process environment and is null when the
            // variable is not set.
            model.Add("Environment", System.Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"));

            model.Add("64 bits process", System.Environment.Is64BitProcess.ToString());

            using (Process process = Process.GetCurrentProcess())
            {
                // PrivateMemorySize64 is in bytes, and dividing twice by 1024 gives mebibytes, so
                // 157286400 bytes shows as 150.00MB. "N2" adds culture group separators and two
                // decimals.
                double megaBytes = process.PrivateMemorySize64 / 1024.0 / 1024.0;
                model.Add("Private memory usage", megaBytes.ToString("N2") + "MB");
            }

            // Only the database name parsed from the resolved "CalreVik7Entities" connection
            // string is displayed, not the full string.
            model.Add("Startup database", _connectionStringParser.GetDatabaseName(_connectionStringResolver.Resolve("CalreVik7Entities")));

            model.AddEmptyLine();

            model.Add("Connected user", NavigationContextManager.User.FullName);
            // The entries embed "<br/>" tags so each sub-item sits on its own line when rendered
            // as HTML.
            string loggedUserInfos = "<br/>- Active roles : " + string.Join(", ", NavigationContextManager.ActiveRoleIdsForCurrentDomain) + "<br/>- Active domain : " + NavigationContextManager.ActiveDomain.PrintableIdentifier;

            model.Add("Current navigation context", loggedUserInfos);

            var currentCachedNavigationRights = _rightsProvider.GetNavigationRights(false);//No re-calculation of rights
            //Calculate the navigation rights as string summary
            string navigationRightsAsStringSummary = "<br/>- Role and domains : " + currentCachedNavigationRights.AllUserRoleAndDomains.StringSummary()
                                                    + "<br/>- Application features : " + currentCachedNavigationRights.UserDomainRoleApplicationFeature.DistinctBy(draf => draf.ApplicationFeatureId).Count().ToString()
                                                    + "<br/>- Metadata types : " + currentCachedNavigationRights.CurrentMetadataTypeRights.Count.ToString()
                                                    + "<br/>- Visible domains : " + string.Join(", ", currentCachedNavigationRights.VisibleDomains);
            model.Add("Current cached rights", navigationRightsAsStringSummary);
            return View(model);
        }

        /// <summary>
        /// Provides informations about application builds 
        /// </summary>
        /// <returns></returns>
        [RequireAuthenticationAttribute]
        public IActionResult BuildInfos()
        {
            //Fill the view model for the base layout
            BuildInfosViewModel model = new BuildInfosViewModel(ContextAccessor)
            {
                ActionLabel = nameof(this.BuildInfos),
                ControllerLabel = nameof(AdministrationController).Replace("Controller", string.Empty),
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false
            };

            //Fill the executing build info in a specific place
            AssemblyBuildInfosManager applicationInfos = new AssemblyBuildInfosManager(Assembly.GetExecutingAssembly());
            // The executing assembly is shown on its own here. It appears again in the full list
            // below, since GetAssemblies includes it.
            string executingBuildInfos = applicationInfos.GetDetails(true).ToFormattedString(true);
            model.Executing = executingBuildInfos;

            //Retrieve informations about all assemblies
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies();

            //Sort them in a way favorising those beginning by "CalreVik."
            assemblies = assemblies.OrderBy(a =>
            {
                string name = a.GetName().Name;
                // The sort key gives names starting with "CalreVik" a "0" prefix so they sort
                // ahead of the rest. For example, "CalreVik.Front.UI" becomes
                // "0CalreVik.Front.UI" and lands before "Microsoft.AspNetCore". The key is
                // used only for ordering; the displayed info comes from the assembly itself.
                if (!name.StartsWith("CalreVik")) return name;
                return "0" + name;
            });

            //Iterate
            foreach (Assembly assembly in assemblies)
            {
                applicationInfos = new AssemblyBuildInfosManager(assembly);
                executingBuildInfos = applicationInfos.GetDetails(true).ToFormattedString(true);
                model.AddAssemblyInfo(executingBuildInfos);
            }

            return View(model);
        }

        #endregion "Runtime infos management"

        #region "Website management"

        [RequireAuthenticationAttribute]
        public IActionResult WebsiteAdministration()
        { //Fill the view model for the base layout
            CalreVikViewModelBase model = new CalreVikViewModelBase(ContextAccessor)
            {
                ActionLabel = nameof(this.WebsiteAdministration),
                ControllerLabel = nameof(AdministrationController).Replace("Controller", string.Empty),
                AreaLabel = "Technical",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                DisplayingTagsBelowSearchBar = false
            };

            return View(model);
        }

        /// <summary>
        /// Try to gracefully  shutdown the server.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult ForceShutdownSite()
        {
            var app = GetService<IHostApplicationLifetime>();
            // StopApplication only signals the host to stop and returns at once, so this response
            // is returned while shutdown proceeds.
            app.StopApplication();

            return Ok("Shutdown in progress...");
        }

        #endregion "Website management"
    }
}
