/*
 * Checks that the licence filter, and in one test the authentication filter, redirect a request to
 * the Licence controller's missing-licence page when no valid key is present. The licence services
 * are the real ones, built on an in-memory database that each test seeds (or leaves empty) before
 * the filter runs. A test then calls OnAuthorization on a bare request context and reads the
 * redirect the filter places in context.Result.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.CacheManagement;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Licences;
using CalreVik.BLL.Services.Licence;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Cryptography;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Tests.DAL;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Xunit;

namespace CalreVik.Tests.FrontUI
{
    public class LicenceRequirementFilterTests
    {
        /// <summary>
        /// Builds the real key and module services over one cache and the given in-memory database,
        /// and combines them with the RSA and CRC32 services in the licence manager.
        /// </summary>
        private static LicenceManagementService NewLicenceService(InMemoryContextProvider contextProvider)
        {
            var cache = new CacheServiceIndexedList(new CacheUtils(), new CacheLifetimeManager());
            var keyService = new LicenceKeyService(cache, new SimpleEntityModelErrorFactory(),
                new LicenceKeysRecordRepository(contextProvider), new LicenceKeysRecordDALToBLLMapper());
            // The cache is process-wide; start from the database of this test.
            keyService.ClearCache();
            var moduleService = new LicenceModuleService(cache, new LicenceModulesRecordRepository(contextProvider),
                new LicenceModulesRecordDALToBLLMapper(), new SimpleEntityModelErrorFactory());
            return new LicenceManagementService(new RSACryptographyService(), new Crc32HashService(), moduleService, keyService, null);
        }

        /// <summary>
        /// Only the request path is set; route data starts empty so that a test can add an area
        /// value itself.
        /// </summary>
        private static AuthorizationFilterContext NewContext(string path)
        {
            var httpContext = new DefaultHttpContext();
            httpContext.Request.Path = path;
            return new AuthorizationFilterContext(new ActionContext(httpContext, new RouteData(), new ActionDescriptor()),
                new List<IFilterMetadata>());
        }

        [Fact]
        public void A_licensed_screen_redirects_to_the_missing_licence_page_when_no_key_validates()
        {
            var contextProvider = new InMemoryContextProvider();
            using (var context = contextProvider.GetContextInstance<CalreVik7Entities>())
            {
                // A stored key that was not issued with the product's key pair.
                context.Modules.Add(new LicenceModulesRecord { ModuleId = 1, InternalName = "APPL", InternalDescription = "Application" });
                context.Keys.Add(new LicenceKeysRecord { KeyId = 1, ModuleId = 1, Key = "not-a-licence-key" });
                context.SaveChanges();
            }
            var filter = new LicenceRequirementFilter(new[] { LicenceModuleCode.APPL }, NewLicenceService(contextProvider),
                new HttpContextAccessor());
            var filterContext = NewContext("/Search/Index");

            // The filter does not throw; it sets filterContext.Result, and the redirect found
            // there is the answer.
            filter.OnAuthorization(filterContext);

            var redirect = Assert.IsType<RedirectToActionResult>(filterContext.Result);
            Assert.Equal("Licence", redirect.ControllerName);
            Assert.Equal("MissingApplicationLicence", redirect.ActionName);
        }

        [Fact]
        public void A_request_of_an_area_is_redirected_to_the_licence_page_outside_the_area()
        {
            // No key at all: the application licence is missing.
            var licenceService = NewLicenceService(new InMemoryContextProvider());
            // Both filters depend on the application licence, and each must send an area request
            // to the same page.
            var filters = new IAuthorizationFilter[]
            {
                new LicenceRequirementFilter(new[] { LicenceModuleCode.APPL }, licenceService, new HttpContextAccessor()),
                new AuthenticationRequirementFilter(new ExternalAuthenticationTypeEnum[0], licenceService, new HttpContextAccessor())
            };
            foreach (var filter in filters)
            {
                var filterContext = NewContext("/Dashboard/Dashboard/Index");
                // The area route value is set as MVC sets it for a request matched by an area
                // route.
                filterContext.RouteData.Values["area"] = "Dashboard";

                filter.OnAuthorization(filterContext);

                var redirect = Assert.IsType<RedirectToActionResult>(filterContext.Result);
                Assert.Equal("MissingApplicationLicence", redirect.ActionName);
                Assert.Equal("Licence", redirect.ControllerName);
                // An empty area makes the link leave the Dashboard area; without it, link
                // generation would reuse the request's current area value.
                Assert.Equal("", redirect.RouteValues["area"]);
            }
        }
    }
}
