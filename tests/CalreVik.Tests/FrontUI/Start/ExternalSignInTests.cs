/*
 * Runs the web app's real host in one external sign-in mode at a time against an identity provider
 * process, and drives both over HTTPS with Browser. Browser is an HttpClient that follows
 * redirects and posts forms. The StandIn fixture is made once for the class, so its process,
 * certificate, ports and database are shared by all three tests, while each test starts and stops
 * its own host. StartApp resets static state, decorates the licence service, makes the back
 * channels trust the provider's certificate, turns on one sign-in setting and ensures the known
 * account exists. Every test then begins with the SignsInAndOut round trip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.UI.Models.Account;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Authentication.WsFederation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Identity.Web;
using Xunit;

namespace CalreVik.Tests.FrontUI.Start
{
    /// <summary>
    /// The external sign-in of each mode (settings file appsettings.StandIn{mode}.json), through the web app's own host
    /// and authentication setup, against the stand-in identity provider (stubs/IdentityProvider) started on free ports:
    /// a client that follows redirects and submits the pages' forms as a browser does. Both run over HTTPS with the
    /// stand-in's certificate, which the client and the app's back channel trust.
    /// </summary>
    public class ExternalSignInTests : IClassFixture<ExternalSignInTests.StandIn>, IDisposable
    {
        /// <summary>
        /// StartApp writes all six keys on each start, "true" for the mode's own key and "false"
        /// for the rest, group requirements included, so nothing an earlier test switched on in the
        /// shared database survives.
        /// </summary>
        private static readonly string[] SignInSettings =
        {
            "App_ExternalConnections_OpenIdAuthentication", "AzureAd_Authentication", "App_ExternalConnections_ADFSAuthentication",
            "App_ExternalConnections_OpenIdAuthenticationNeedClaimGroup", "App_ExternalConnections_AzureAdAuthenticationNeedClaimGroup",
            "App_ExternalConnections_ADFSAuthenticationNeedClaimGroup",
        };

        private readonly StandIn _standIn;
        /// <summary>
        /// Kept in a field so Dispose can stop the host even when a test fails after StartApp built
        /// it.
        /// </summary>
        private IHost _app;

        public ExternalSignInTests(StandIn standIn) => _standIn = standIn;

        public void Dispose()
        {
            _app?.StopAsync().GetAwaiter().GetResult();
            _app?.Dispose();
            DependencyLocator.SetContainer(null);
            // Empties the caches again so values cached while this host ran do not reach the next
            // test.
            new CacheUtils().CleanupAll();
            // StartApp moved the working directory into the web project; this puts it back.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        }

        [Fact]
        public async Task OpenID_Connect_signs_a_known_account_in_and_out_and_an_unknown_one_in_with_the_enabled_account_made_for_it()
        {
            // Extra arguments override the mode's settings file: the issuer lives under the
            // provider's URL, and the post-logout redirect returns to this app's callback path.
            var app = await StartApp("OpenIDConnect", "App_ExternalConnections_OpenIdAuthentication",
                $"--OpenIDConnect:Issuer={_standIn.Url}/calrevik/v2.0", $"--OpenIDConnect:PostLogoutRedirectUri={_standIn.AppUrl}/signout-callback-oidc");

            await SignsInAndOut();
            using var browser = new Browser(_standIn.Certificate);
            await browser.Go($"{_standIn.AppUrl}/Account/LogIn");
            // An account the provider knows but the app does not; the app makes one for it on
            // sign-in.
            await browser.Submit(("login", "newcomer"), ("password", "Secret-4"));

            Assert.Equal(_standIn.AppUrl, browser.Url.GetLeftPart(UriPartial.Authority));
            Assert.DoesNotContain("/Account/", browser.Url.AbsolutePath);
            // The account made for it is found with its e-mail address as login, and it must be
            // enabled.
            Assert.True(app.Services.GetRequiredService<IUserService>().GetByLogin("newcomer@company.example").AccountEnabled);
        }

        [Fact]
        public async Task Azure_AD_signs_a_known_account_in_and_out()
        {
            await StartApp("AzureAd", "AzureAd_Authentication", $"--AzureAd:Instance={_standIn.Url}/");

            await SignsInAndOut();
        }

        [Fact]
        public async Task ADFS_signs_a_known_account_in_and_out_and_refuses_one_without_a_group_when_a_group_is_required()
        {
            var app = await StartApp("ADFS", "App_ExternalConnections_ADFSAuthentication",
                $"--ADFS:MetadataAddress={_standIn.Url}/FederationMetadata/2007-06/FederationMetadata.xml");
            // Set after StartApp, which has just written "false" here; in the provider's accounts
            // file the known account has a group and the account used below has none.
            app.Services.GetRequiredService<IApplicationSettingService>().UpdateSettingValue("App_ExternalConnections_ADFSAuthenticationNeedClaimGroup", "true");

            await SignsInAndOut();
            using var browser = new Browser(_standIn.Certificate);
            await browser.Go($"{_standIn.AppUrl}/Account/LogIn");
            await browser.Submit(("login", "nogroup"), ("password", "Secret-2"));

            // The refusal is an error paragraph whose text, before any nested tag, mentions Active
            // Directory.
            Assert.Matches("<p class=\"error\">[^<]*Active Directory", browser.Html);
        }

        /// <summary>
        /// From the sign-in page to the stand-in, back signed in on the start page, whose menu signs out of both.
        /// </summary>
        private async Task SignsInAndOut()
        {
            using var browser = new Browser(_standIn.Certificate);
            await browser.Go($"{_standIn.AppUrl}/Account/LogIn");
            // Landing on the provider's origin shows that the app's sign-in page sent the browser
            // out instead of showing its own form.
            Assert.Equal(_standIn.Url, browser.Url.GetLeftPart(UriPartial.Authority));
            await browser.Submit(("login", "jdoe"), ("password", "Secret-1"));

            Assert.Equal(_standIn.AppUrl, browser.Url.GetLeftPart(UriPartial.Authority));
            Assert.DoesNotContain("/Account/", browser.Url.AbsolutePath);
            // Groups[1].Value is empty when no sign-out link is found, which fails the next
            // assertion.
            var signOut = Regex.Match(browser.Html, "id=\"signOut\" href=\"([^\"]+)\"").Groups[1].Value;
            Assert.Equal("/Account/SignOutExternalAuthentication", signOut);

            // Signing out must end the provider's session too: the next sign-in page has to come
            // back to the provider's password form instead of signing straight in.
            await browser.Go(_standIn.AppUrl + signOut);
            await browser.Go($"{_standIn.AppUrl}/Account/LogIn");
            Assert.Equal(_standIn.Url, browser.Url.GetLeftPart(UriPartial.Authority));
            Assert.Contains("name=\"password\"", browser.Html);
        }

        /// <summary>
        /// The web app's host (Program, Startup) in the given mode, begun behind the licence check, over HTTPS; the
        /// given mode's sign-in switched on in the application settings, and the account jdoe made as in Administration.
        /// </summary>
        private async Task<IHost> StartApp(string mode, string activationKey, params string[] settings)
        {
            new CacheUtils().CleanupAll();
            // DataTypeConversionManager keeps in a static the navigation context of the first container it meets: let it be
            // a plain one, as the other tests' back end has, not this host's, which reads a session their requests lack.
            var plain = new ContainerBuilder();
            plain.RegisterType<CalreVik.BLL.Core.Authentication.SimpleNavigationContextManager>().As<CalreVik.BLL.Core.Authentication.INavigationContextManager>();
            DependencyLocator.SetContainer(plain.Build());
            // Forces DataTypeConversionManager's static constructor to run now, while
            // DependencyLocator holds the plain container; run any later, it would meet the
            // host's.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CalreVik.BLL.Core.Utilities.DataTypes.DataTypeConversionManager).TypeHandle);
            var webRoot = Path.Combine(StandIn.Root, "src/CalreVik.Front.UI");
            // The endpoint keeps the name Http but gets the HTTPS app URL and the provider's
            // certificate, with its key beside it under a .key extension, so the app serves the
            // certificate Browser trusts.
            var args = new[]
            {
                "--environment", "StandIn" + mode, "--contentRoot", webRoot,
                $"--ConnectionStrings:CalreVik7Entities={_standIn.Database.ConnectionString}",
                $"--Kestrel:Endpoints:Http:Url={_standIn.AppUrl}",
                $"--Kestrel:Endpoints:Http:Certificate:Path={_standIn.CertificateFile}",
                $"--Kestrel:Endpoints:Http:Certificate:KeyPath={Path.ChangeExtension(_standIn.CertificateFile, ".key")}",
            };
            // Startup reads the style sheets' folder from the working directory, as the web app runs in its folder.
            Directory.SetCurrentDirectory(webRoot);
            // Stored in _app once built, so Dispose reaches it even if StartAsync throws; the
            // decorator wraps every resolved ILicenceManagementService in Licensed.
            var host = _app = CalreVik.Front.UI.Program.CreateHostBuilder(args.Concat(settings).ToArray())
                .ConfigureContainer<ContainerBuilder>(b => b.RegisterDecorator<ILicenceManagementService>((c, p, inner) => Licensed.Wrap(inner)))
                .ConfigureServices(services =>
                {
                    // ConfigureAll reaches the options of every named scheme, and each gets its
                    // own handler that accepts only the provider's certificate.
                    services.ConfigureAll<OpenIdConnectOptions>(o => o.BackchannelHttpHandler = _standIn.TrustingHandler());
                    services.ConfigureAll<WsFederationOptions>(o => o.BackchannelHttpHandler = _standIn.TrustingHandler());
                    // Microsoft.Identity.Web's issuer validator reads the metadata with a client of the factory, when named.
                    services.Configure<AadIssuerValidatorOptions>(o => o.HttpClientName = "StandIn");
                    // The factory calls TrustingHandler whenever it needs a primary handler for
                    // the client named StandIn.
                    services.AddHttpClient("StandIn").ConfigurePrimaryHttpMessageHandler(_standIn.TrustingHandler);
                })
                .Build();
            await host.StartAsync();
            var settingService = host.Services.GetRequiredService<IApplicationSettingService>();
            foreach (var key in SignInSettings)
            {
                // With activationKey App_ExternalConnections_ADFSAuthentication, that key gets
                // "true" and the other five, its group requirement among them, get "false".
                settingService.UpdateSettingValue(key, key == activationKey ? "true" : "false");
            }
            var users = host.Services.GetRequiredService<IUserService>();
            // The database belongs to the class fixture, so from the second start on the account
            // already exists.
            if (users.GetByLogin("jdoe") == null)
            {
                // An enabled account with the login of the provider's known account, so the
                // external sign-in finds an existing user.
                host.Services.GetRequiredService<IUserManagementService>().SaveUser(
                    new RegisterViewModel { Login = "jdoe", Email = "jdoe@company.example", FirstName = "John", LastName = "Doe", ClearPassword = "Unused-1", ConfirmPassword = "Unused-1", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId },
                    new UserOperationParameters { AccountState = AccountStatesEnum.Enabled, OperationDoneBy = AccountManagedByEnum.ByAnotherUser });
            }
            return host;
        }

        /// <summary>
        /// Tries begin behind the licence check: the modules, the external sign-ins and the user creation count as licensed.
        /// </summary>
        public class Licensed : DispatchProxy
        {
            private ILicenceManagementService _inner;

            public static ILicenceManagementService Wrap(ILicenceManagementService inner)
            {
                // DispatchProxy.Create returns an instance of a generated subclass of Licensed, so
                // the cast through object reaches the field.
                var proxy = Create<ILicenceManagementService, Licensed>();
                ((Licensed)(object)proxy)._inner = inner;
                return proxy;
            }

            /// <summary>
            /// Matched on the method name alone, so any overload of these three names answers true;
            /// any other call is invoked on the wrapped service by reflection.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
            {
                "IsModuleAvailable" or "IsAuthenticationAvailable" or "IsUserCreationAvailable" => true,
                _ => method.Invoke(_inner, args),
            };
        }

        /// <summary>
        /// A browser's part: cookies, redirects followed (HTTPS to HTTP too), and the pages that submit their form by
        /// script (the token posted back, the sign-out confirmed) submitted.
        /// </summary>
        private sealed class Browser : IDisposable
        {
            private readonly HttpClient _client;
            private int _requests;

            public Browser(X509Certificate2 trusted)
            {
                // Go follows redirects itself so that Url always holds the current page's address.
                // One cookie container serves every request of this Browser, for both the app and
                // the provider. Only a server certificate with the given thumbprint is accepted.
                _client = new HttpClient(new HttpClientHandler
                {
                    AllowAutoRedirect = false,
                    CookieContainer = new CookieContainer(),
                    ServerCertificateCustomValidationCallback = (_, certificate, _, _) => certificate?.Thumbprint == trusted.Thumbprint,
                });
            }

            public Uri Url { get; private set; }

            public string Html { get; private set; }

            public async Task Go(string url, IEnumerable<(string Name, string Value)> form = null)
            {
                Url = new Uri(url);
                var response = await Send(form == null
                    ? new HttpRequestMessage(HttpMethod.Get, Url)
                    : new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Name, f.Value))) });
                // Every 3xx is followed with a GET, and the Location is resolved against the
                // current Url so relative ones work.
                while ((int)response.StatusCode is >= 300 and < 400)
                {
                    Url = new Uri(Url, response.Headers.Location);
                    response = await Send(new HttpRequestMessage(HttpMethod.Get, Url));
                }
                Html = await response.Content.ReadAsStringAsync();
                // A page that submits its first form by script is submitted here with no fields
                // added; that goes through Go again and may chain.
                if (Html.Contains("forms[0].submit()"))
                {
                    await Submit();
                }
            }

            /// <summary>
            /// The count runs for the whole life of a Browser: the 41st request throws, naming the
            /// last Url, instead of letting a redirect or auto-submit loop run on.
            /// </summary>
            private Task<HttpResponseMessage> Send(HttpRequestMessage request) =>
                ++_requests > 40 ? throw new InvalidOperationException("Requests go round in a loop, last " + Url) : _client.SendAsync(request);

            public Task Submit(params (string Name, string Value)[] fields)
            {
                var form = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"(.*?)</form>", RegexOptions.Singleline);
                // Each named input keeps its value, or an empty one when it has none, unless a
                // field of the same name is given. Posting ("login", "x") to a form with a hidden
                // state input and an empty login input sends state, then login=x.
                var inputs = Regex.Matches(form.Groups[2].Value, "<input[^>]*>", RegexOptions.Singleline)
                    .Select(i => (Name: Attribute(i.Value, "name"), Value: Attribute(i.Value, "value") ?? ""))
                    .Where(i => i.Name != null && fields.All(f => f.Name != i.Name));
                // The action is HTML-decoded, so &amp; in it becomes &, then resolved against the
                // current Url; when no form is found it is empty and the post goes to the current
                // Url.
                return Go(new Uri(Url, WebUtility.HtmlDecode(form.Groups[1].Value)).ToString(), inputs.Concat(fields).ToList());
            }

            private static string Attribute(string tag, string name)
            {
                // The whitespace before the attribute name keeps "name" from matching inside
                // "username"; only double-quoted values are found.
                var match = Regex.Match(tag, $"\\s{name}=\"([^\"]*)\"");
                return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
            }

            public void Dispose() => _client.Dispose();
        }

        /// <summary>
        /// The stand-in identity provider (node stubs/IdentityProvider/identity-provider.mjs) on a free port, with its
        /// accounts file and its certificate in a folder of its own; the database and the port of the apps started.
        /// </summary>
        public sealed class StandIn : IDisposable
        {
            /// <summary>
            /// A temporary folder for the accounts file and the certificates the provider is
            /// pointed at; Dispose deletes it.
            /// </summary>
            private readonly string _folder = Directory.CreateTempSubdirectory("calrevik-idp-").FullName;
            private readonly Process _process;

            public StandIn()
            {
                var accounts = Path.Combine(_folder, "accounts.json");
                File.WriteAllText(accounts, """
                    [{"login":"jdoe","password":"Secret-1","email":"jdoe@company.example","givenName":"John","surname":"Doe","groups":["Finance"]},
                     {"login":"nogroup","password":"Secret-2","email":"nogroup@company.example","givenName":"No","surname":"Group"},
                     {"login":"newcomer","password":"Secret-4","email":"newcomer@company.example","givenName":"New","surname":"Comer","groups":["Finance"]}]
                    """);
                // Two free ports: one for the provider, and one that every host StartApp builds
                // listens on; the provider is told the app's URL.
                var port = FreePort();
                Url = $"https://localhost:{port}";
                AppUrl = $"https://localhost:{FreePort()}";
                var started = new TaskCompletionSource();
                _process = Process.Start(new ProcessStartInfo("node", new[]
                {
                    Path.Combine(Root, "stubs", "IdentityProvider", "identity-provider.mjs"), "--accounts", accounts, "--port", port.ToString(),
                    "--certificates", _folder, "--app", AppUrl,
                })
                { RedirectStandardOutput = true, RedirectStandardError = true });
                // Startup waits for the provider's ready line on standard output; TrySetResult
                // lets any later line of the same kind pass.
                _process.OutputDataReceived += (_, e) => { if (e.Data?.StartsWith("Stand-in identity provider on") == true) started.TrySetResult(); };
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
                // After 60 seconds without that line, Dispose kills the process and releases the
                // database and folder before the timeout is thrown.
                if (!started.Task.Wait(TimeSpan.FromSeconds(60)))
                {
                    Dispose();
                    throw new TimeoutException("The stand-in identity provider did not start");
                }
                // Read only after the ready line, from the folder handed to the provider; the app
                // serves the same file, so Browser and the back channels trust one certificate.
                CertificateFile = Path.Combine(_folder, "localhost.crt");
                Certificate = X509Certificate2.CreateFromPem(File.ReadAllText(CertificateFile));
            }

            public static string Root
            {
                get
                {
                    // Walks up from the test output folder to the first folder containing
                    // stubs/IdentityProvider; if none lies above, Parent becomes null and the next
                    // check throws.
                    var root = new DirectoryInfo(AppContext.BaseDirectory);
                    while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "IdentityProvider")))
                    {
                        root = root.Parent;
                    }
                    return root.FullName;
                }
            }

            public string Url { get; }

            public string AppUrl { get; }

            public string CertificateFile { get; }

            public X509Certificate2 Certificate { get; }

            public PostgreSqlDatabase Database { get; } = new PostgreSqlDatabase(applySchema: false);

            /// <summary>
            /// A new handler on each call, accepting only the certificate read at startup.
            /// </summary>
            public HttpMessageHandler TrustingHandler() => new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (_, certificate, _, _) => certificate?.Thumbprint == Certificate.Thumbprint,
            };

            private static int FreePort()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port;
            }

            public void Dispose()
            {
                // Kills the whole process tree and waits for it to exit before the folder is
                // deleted.
                _process.Kill(entireProcessTree: true);
                _process.WaitForExit();
                _process.Dispose();
                Database.Dispose();
                Directory.Delete(_folder, recursive: true);
            }
        }
    }
}
