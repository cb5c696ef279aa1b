/*
 * Serves the technical administration pages: cache contents and clearing, the caller's own session
 * keys, runtime and user-rights details, build information for every loaded assembly, and a host
 * shutdown. Each page action fills a view model with the same layout flags and its own action
 * label, then adds page data from injected services or the current HTTP context. Session edits and
 * cache clearing redirect or re-render, so the page shows the state after the change. Every action
 * also sits behind the class-level Administration_Advanced feature requirement.
 */
using System.Linq;
using System.Reflection;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Front.UI.Areas.Technical.Models.Sessions;
using CalreVik.Framework.ApplicationInfos;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Base.ConnectionStringResolver;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Session;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.ApplicationManagement
{
	[FeatureRequirement("Administration_Advanced")]
	[Area("Technical")]
	public class AdministrationController : CalreVikControllerBase
	{
		/// <summary>
		/// Used by both cache pages, to summarise the cache and to empty it.
		/// </summary>
		private readonly ICacheUtils _cacheUtils;
		/// <summary>
		/// This field and the parser below serve only RuntimeInfos, to show the startup database
		/// name.
		/// </summary>
		private readonly IConnectionStringResolver _connectionStringResolver;
		private readonly IConnectionStringParser _connectionStringParser;
		/// <summary>
		/// Supplies the cached navigation rights that the runtime page summarises.
		/// </summary>
		private readonly IActiveUserRightsProvider _rightsProvider;

		public AdministrationController(ICacheUtils cacheUtils, IConnectionStringResolver connectionStringResolver, IConnectionStringParser connectionStringParser, IActiveUserRightsProvider rightsProvider)
		{
			_cacheUtils = cacheUtils;
			_connectionStringResolver = connectionStringResolver;
			_connectionStringParser = connectionStringParser;
			_rightsProvider = rightsProvider;
		}

		public override IActionResult Index()
		{
			// The controller's default action lands on the cache page.
			return RedirectToAction("CacheManagement");
		}


		[RequireAuthentication]
		public IActionResult CacheManagement()
		{
			// The labels name this action, controller and area. The display flags turn help and
			// the profile button on and turn the search-bar tags and welcome message off, the same
			// set every page here uses.
			var viewModel = new CacheViewModel
			{
				ActionLabel = "CacheManagement",
				ControllerLabel = "Administration",
				AreaLabel = "Technical",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				DisplayingTagsBelowSearchBar = false,
				DisplayingWelcomeMessage = false
			};
			viewModel.CacheInfo = _cacheUtils.CacheContentSummary();
			// Both cache actions render the shared CacheInfo view, so the summary and message
			// layout stay in one place.
			return View("CacheInfo", viewModel);
		}

		/// <summary>
		/// Unlike the other pages, this action carries no RequireAuthentication attribute and
		/// leaves the labels unset, so it relies on the class-level feature requirement alone.
		/// </summary>
		public IActionResult ClearCache()
		{
			var viewModel = new CacheViewModel();
			// The cache is emptied before the summary is taken, so the page shows the state after
			// the cleanup.
			_cacheUtils.CleanupAll();
			viewModel.Message = "The cache has been cleaned";
			viewModel.CacheInfo = _cacheUtils.CacheContentSummary();
			return View("CacheInfo", viewModel);
		}


		[RequireAuthentication]
		public IActionResult SessionInfos()
		{
			var viewModel = new SessionsListInfoModel
			{
				ActionLabel = "SessionInfos",
				ControllerLabel = "Administration",
				AreaLabel = "Technical",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				DisplayingTagsBelowSearchBar = false,
				DisplayingWelcomeMessage = false
			};

			// Select is deferred, so the key list is built when the view enumerates it, not here.
			var item = new SessionInfoModel
			{
				SessionKey = ControllerContext.HttpContext.Session.Id,
				SessionElements = ControllerContext.HttpContext.Session.Keys.Select(e => new SessionElementInfoModel { Key = e })
			};
			// Only the caller's own session is listed, so the list always holds exactly one item.
			viewModel.SessionList = new() { item };

			return View(viewModel);
		}

		public IActionResult ClearSession(string sessionId)
		{
			var RequestServices = ControllerContext.HttpContext.RequestServices;
			// Only the caller's own session can be cleared; any other id throws, so a tampered
			// form field cannot reach another user's session.
			if (sessionId != ControllerContext.HttpContext.Session.Id)
			{
				throw new NotImplementedException("Unable to manipulate sessions of other users than currently logged user's");
			}
			ContextAccessor.ClearSession();

			// Redirecting rebuilds the session page from the cleared session instead of rendering
			// the state from before the clear.
			return RedirectToAction("SessionInfos");
		}

		public IActionResult RemoveSessionKey(string sessionId, string elementKey)
		{
			var RequestServices = ControllerContext.HttpContext.RequestServices;
			// Same guard as ClearSession: a key can be removed only from the caller's own session.
			if (sessionId != ControllerContext.HttpContext.Session.Id)
			{
				throw new NotImplementedException("Unable to manipulate sessions of other users than currently logged user's");
			}
			ContextAccessor.RemoveFromSession(elementKey);

			return RedirectToAction("SessionInfos");
		}


		[RequireAuthentication]
		public IActionResult RuntimeInfos()
		{
			var viewModel = new RuntimeInfosViewModel
			{
				ActionLabel = "RuntimeInfos",
				ControllerLabel = "Administration",
				AreaLabel = "Technical",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				DisplayingTagsBelowSearchBar = false,
				DisplayingWelcomeMessage = false
			};

			// If the variable is unset, the value shown is null.
			viewModel.Add("Environment", Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT"));
			// Boolean ToString gives True or False.
			viewModel.Add("64 bits process", Environment.Is64BitProcess.ToString());

			// The using block disposes the Process object once its memory figure is read.
			using (var proc = System.Diagnostics.Process.GetCurrentProcess())
			{
				// Bytes to megabytes: 52,428,800 bytes gives 50.00MB with the "N2" format.
				var privateMemSize = (double)proc.PrivateMemorySize64 / (1024 * 1024);
				viewModel.Add("Private memory usage", privateMemSize.ToString("N2") + "MB");
			}

			// The connection string registered under CalreVik7Entities is resolved first, then
			// parsed for its database name alone, so only that name appears on the page.
			viewModel.Add("Startup database", _connectionStringParser.GetDatabaseName(_connectionStringResolver.Resolve("CalreVik7Entities")));

			viewModel.AddEmptyLine();

			// The navigation user is cast directly to IUserInfos to get the display name; a user
			// object of another type would throw here.
			viewModel.Add("Connected user", UserHelper.GetFullName((IUserInfos)NavigationContextManager.User));
			// The value carries raw br tags, so the view must render it unencoded for the line
			// breaks to show.
			var NavigationContextHtml = "<br/>- Active roles : " + string.Join(", ", NavigationContextManager.ActiveRoleIdsForCurrentDomain) + "<br/>- Active domain : " + NavigationContextManager.ActiveDomain.PrintableIdentifier;
			viewModel.Add("Current navigation context", NavigationContextHtml);
			var _rights = _rightsProvider.GetNavigationRights();
			// Features are counted once per ApplicationFeatureId: three role rows pointing at
			// features 4, 4 and 7 count as 2.
			var CurrentRightsHtml = "<br/>- Role and domains : " + _rights.AllUserRoleAndDomains.StringSummary()
				+ "<br/>- Application features : " + _rights.UserDomainRoleApplicationFeature.DistinctBy(draf => draf.ApplicationFeatureId).Count()
				+ "<br/>- Metadata types : " + _rights.CurrentMetadataTypeRights.Count
				+ "<br/>- Visible domains : " + string.Join(", ", _rights.VisibleDomains);
			viewModel.Add("Current cached rights", CurrentRightsHtml);

			return View(viewModel);
		}

		[RequireAuthentication]
		public IActionResult BuildInfos()
		{
			var viewModel = new BuildInfosViewModel
			{
				ActionLabel = "BuildInfos",
				ControllerLabel = "Administration",
				AreaLabel = "Technical",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				DisplayingTagsBelowSearchBar = false,
				DisplayingWelcomeMessage = false
			};

			// The executing assembly is shown on its own first; it appears again in the loop
			// below, since GetAssemblies includes it.
			var assemblyInfoManager = new AssemblyBuildInfosManager(Assembly.GetExecutingAssembly());
			var details = assemblyInfoManager.GetDetails();
			var assemblyInfos = details.ToFormattedString(calreVikAssembly: true);
			viewModel.Executing = assemblyInfos;

			// Only assemblies already loaded into the app domain at request time are listed.
			IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies();
			// Prefixing "0" sorts CalreVik assemblies before all others, since lowercase-first
			// names like "Microsoft" compare after a leading digit.
			assemblies = assemblies.OrderBy(a =>
			{
				var assemblyName = a.GetName().Name;
				return assemblyName.StartsWith("CalreVik") ? "0" + assemblyName : assemblyName;
			});

			foreach (var assembly in assemblies)
			{
				// A fresh manager is built for each assembly, reusing the variables of the
				// executing-assembly block above.
				assemblyInfoManager = new AssemblyBuildInfosManager(assembly);
				details = assemblyInfoManager.GetDetails();
				assemblyInfos = details.ToFormattedString(calreVikAssembly: true);
				viewModel.AddAssemblyInfo(assemblyInfos);
			}
			return View(viewModel);
		}


		[RequireAuthentication]
		public IActionResult WebsiteAdministration()
		{
			// This page needs only the layout flags, so the base view model is enough.
			var viewModel = new CalreVikViewModelBase
			{
				ActionLabel = "WebsiteAdministration",
				ControllerLabel = "Administration",
				AreaLabel = "Technical",
				DisplayingHelp = true,
				DisplayingUserProfileButton = true,
				DisplayingTagsBelowSearchBar = false,
				DisplayingWelcomeMessage = false
			};

			return View(viewModel);
		}

		/// <summary>
		/// Stops the whole host for every user; the response is returned while shutdown proceeds
		/// asynchronously.
		/// </summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		public IActionResult ForceShutdownSite()
		{
			var applicationLifetime = GetService<IHostApplicationLifetime>();
			applicationLifetime.StopApplication();

			return Ok("Shutdown in progress...");
		}
	}
}
