/*
 * Exercises AccountController and the account mail services inside an Autofac container assembled
 * like the web app's, on a database each test owns. BuildWebContainer builds the container.
 * NewController then makes a controller on a DefaultHttpContext with an in-memory session and
 * TempData that is never stored, and also publishes that context through IHttpContextAccessor.
 * Services resolved after NewController see that context, so the mail tests call it only for this
 * and then set the request's scheme and host on it.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.DependencyInjection;
using CalreVik.Contracts.Constants.User;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.SettingsFile;
using CalreVik.Front.BLL.DependencyInjection;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Contracts.Constants.Mail;
using CalreVik.Front.BLL.Security.Emailing;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using CalreVik.Front.BLL.Security.ForgotPassword;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using CalreVik.Front.UI.Controllers;
using CalreVik.Front.UI.Models.Account;
using CalreVik.Tests.Database;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.FrontUI.Start
{
    /// <summary>
    /// The sign-in form posted to AccountController, in the web app's container (the modules of UIRegistrationsModule
    /// and the services Startup adds) on a freshly seeded database.
    /// </summary>
    public class AccountControllerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own database, disposed
        /// in Dispose.
        /// </summary>
        private readonly PostgreSqlDatabase _database = new PostgreSqlDatabase(applySchema: false);

        public void Dispose()
        {
            // Leaves DependencyLocator with no container, so nothing set there during this test
            // carries over to the next.
            DependencyLocator.SetContainer(null);
            _database.Dispose();
        }

        private IContainer BuildWebContainer()
        {
            // Framework services go into a ServiceCollection and are copied into Autofac by
            // Populate; the modules registered after it win for any service both provide, since
            // Autofac takes the last registration as the default.
            var services = new ServiceCollection();
            services.AddSingleton<IOptions<ApplicationConfigurationObject>>(Options.Create(_database.Configuration));
            services.AddSingleton<CalreVik.Framework.Net.GenericHttpClient.IHttpClientProvider, CalreVik.Framework.Net.GenericHttpClient.DefaultHttpClientProvider>();
            // An empty configuration: every key read from it comes back null.
            services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            services.AddSingleton<IWebHostEnvironment>(new WebRoot());
            services.AddMemoryCache();
            services.AddLogging();
            services.AddRouting();
            services.AddHttpContextAccessor();
            var builder = new ContainerBuilder();
            builder.Populate(services);
            builder.RegisterModule<GlobalBLLCoreModule>();
            builder.RegisterModule<GlobalBLLServicesModule>();
            builder.RegisterModule<GlobalBLLFrontModule>();
            builder.RegisterModule<WebAuthenticationModule>();
            builder.RegisterModule<WebResourcesModule>();
            builder.RegisterType<JsonConfigurationProvider>().As<IAppConfigurationProvider>();
            builder.RegisterType<UriGenerator>();
            return builder.Build();
        }

        private AccountController NewController(IContainer container, out HttpContext httpContext)
        {
            // Each controller gets its own lifetime scope, as a request of the app would, so two
            // controllers in one test share no scoped services.
            var services = new AutofacServiceProvider(container.BeginLifetimeScope());
            httpContext = new DefaultHttpContext { RequestServices = services };
            // The controller keeps navigation state in the session, as the app's UseSession provides it.
            httpContext.Features.Set<ISessionFeature>(new SessionFeature
            {
                Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())),
                    "session", TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true)
            });
            // The accessor is a singleton, so every service that reads it sees this very context
            // object, including a scheme and host a test sets on it afterwards.
            services.GetRequiredService<IHttpContextAccessor>().HttpContext = httpContext;
            // The controller is not registered in the container; ActivatorUtilities fills its
            // constructor from the scope.
            var controller = ActivatorUtilities.CreateInstance<AccountController>(services);
            controller.ControllerContext = new ControllerContext { HttpContext = httpContext };
            // NoTempDataStore loads and saves nothing, but values set during an action stay in
            // this dictionary, which is where the test reads the failure message.
            controller.TempData = new TempDataDictionary(httpContext, new NoTempDataStore());
            return controller;
        }

        [Fact]
        public void Signing_in_the_seeded_admin_with_a_wrong_password_shows_the_form_again_with_the_failure_message()
        {
            using var container = BuildWebContainer();
            var controller = NewController(container, out var httpContext);
            var form = new LoginViewModel { Login = "Admin", Password = "not-the-password" };

            var result = Assert.IsType<ViewResult>(controller.LogIn(form));

            Assert.Same(form, result.Model);
            Assert.False(string.IsNullOrEmpty(controller.TempData["UserLoginFailedMsg"] as string));
            // A missing identity counts as not signed in.
            Assert.False(httpContext.User.Identity?.IsAuthenticated ?? false);
        }

        [Fact]
        public void The_new_password_posted_from_the_form_of_the_mailed_link_is_saved()
        {
            using var container = BuildWebContainer();
            var users = container.Resolve<IUserService>();
            // The default language id is borrowed from the seeded admin account; the password hash
            // is replaced when the reset is saved.
            users.Save(new User { Login = "Forgetful", Email = "forgetful@company.example", FirstName = "For", LastName = "Getful", AccountEnabled = true, PasswordHash = "-", DefaultLanguageId = users.GetByLogin("Admin").DefaultLanguageId });
            var user = users.GetByLogin("Forgetful");
            // A reset-password token, the kind the mailed link carries; the first
            // InitPasswordChange turns it into the form's model.
            var token = container.Resolve<IUserTokenService>().GenerateToken(user, UserTokensUsageKeys.ResetPassword);
            // Separate controllers, and so separate scopes, for showing the form and for posting
            // it, as two requests would have.
            var form = (InitPasswordViewModel)Assert.IsType<ViewResult>(NewController(container, out _).InitPasswordChange(token)).Model;
            form.Password = form.ConfirmPassword = "Forgotten-1";

            var saved = (InitPasswordViewModel)Assert.IsType<ViewResult>(NewController(container, out _).InitPasswordChange(form)).Model;

            Assert.Equal(InitPasswordChangeResultEnum.Success, saved.InitPasswordChangeResult);
            // Reads the stored hash back and checks the new clear password against it with the
            // app's own hash service.
            Assert.True(container.Resolve<IUserPasswordHashService>().VerifyHash("Forgotten-1", users.GetById(user.Id.Value, false, false).PasswordHash));
        }

        [Fact]
        public void The_forgotten_password_and_account_creation_mails_fill_every_placeholder_of_their_seeded_templates()
        {
            using var container = BuildWebContainer();
            // Called only to publish a context through the accessor; the scheme and host set on it
            // next are what that request reports to the mail services.
            NewController(container, out var httpContext);
            httpContext.Request.Scheme = "http";
            httpContext.Request.Host = new HostString("calrevik.example");
            var admin = container.Resolve<IUserService>().GetByLogin("Admin");
            var newcomer = new RegisterViewModel { Login = "Newcomer", FirstName = "New", LastName = "Comer", Email = "new@company.example", ClearPassword = "Welcome-1" };
            var accountMails = container.Resolve<AccountCreationMailService>();

            // One forgotten-password body, then one account-creation body for each way an account
            // can be made: by another user and by the final user.
            var bodies = new[]
            {
                container.Resolve<UserForgotPasswordMailService>().CreateEmail(admin, MailTemplateKeys.UserAccountForgotResetPassword, "a-token"),
                accountMails.CreateEmail(newcomer, accountMails.GetTemplateKey(AccountManagedByEnum.ByAnotherUser)),
                accountMails.CreateEmail(newcomer, accountMails.GetTemplateKey(AccountManagedByEnum.ByFinalUser)),
            };

            // The test takes any leftover "{{" as a placeholder that went unfilled.
            Assert.All(bodies, body => Assert.DoesNotContain("{{", body));
            // Only the mail for an account made by another user is expected to carry the clear
            // password.
            Assert.Contains("Welcome-1", bodies[1]);
        }

        [Fact]
        public void The_account_creation_mail_services_build_on_the_template_of_whoever_made_the_account()
        {
            using var container = BuildWebContainer();
            NewController(container, out var httpContext);
            httpContext.Request.Scheme = "http";
            httpContext.Request.Host = new HostString("calrevik.example");
            // Records the template key of each body it builds, so the test can see which template
            // a service used.
            var builder = new TemplateKeptMailBuildingService();
            // The child scope overrides IMailBuildingService with that instance, and only services
            // resolved from this scope get it. That is why the factory comes from the scope while
            // the expected keys come from the container.
            using var scope = container.BeginLifetimeScope(b => b.RegisterInstance<CalreVik.BLL.Services.Mail.IMailBuildingService>(builder));
            var newcomer = new RegisterViewModel { Login = "Newcomer", FirstName = "New", LastName = "Comer", Email = "new@company.example", ClearPassword = "Welcome-1" };
            var accountMails = container.Resolve<AccountCreationMailService>();

            foreach (var managedBy in new[] { AccountManagedByEnum.ByAnotherUser, AccountManagedByEnum.ByFinalUser })
            {
                // The factory picks the account creation mail service for the given maker;
                // building one mail leaves its template key in the recording builder.
                scope.Resolve<IAccountCreationMailServiceFactory>().GetService(managedBy).CreateEmail(newcomer);
                Assert.Equal(accountMails.GetTemplateKey(managedBy), builder.TemplateKey);
            }
        }

        /// <summary>The mail building service, keeping the key of the last template it built a body on.</summary>
        private sealed class TemplateKeptMailBuildingService : CalreVik.BLL.Services.Mail.MailBuildingService
        {
            public TemplateKeptMailBuildingService() : base(null)
            {
            }

            public string TemplateKey { get; private set; }

            public override string CreateEmailBody(CalreVik.BLL.Core.Entities.Email.IMailTemplateContent emailTemplate, Dictionary<string, string> substitutions)
            {
                // Records the key before delegating, so the body is still built the normal way.
                TemplateKey = emailTemplate.TemplateKey;
                return base.CreateEmailBody(emailTemplate, substitutions);
            }
        }

        internal sealed class WebRoot : IWebHostEnvironment
        {
            /// <summary>
            /// Reports Production and points both roots at the test output folder; the null file
            /// providers find no file there.
            /// </summary>
            public string ApplicationName { get; set; } = "CalreVik.Front.UI";
            public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
            public string ContentRootPath { get; set; } = AppContext.BaseDirectory;
            public string EnvironmentName { get; set; } = "Production";
            public IFileProvider WebRootFileProvider { get; set; } = new NullFileProvider();
            public string WebRootPath { get; set; } = AppContext.BaseDirectory;
        }

        private sealed class NoTempDataStore : ITempDataProvider
        {
            /// <summary>
            /// Each load starts TempData empty and each save is dropped, so nothing carries from
            /// one request to the next.
            /// </summary>
            public IDictionary<string, object> LoadTempData(HttpContext context) => new Dictionary<string, object>();

            public void SaveTempData(HttpContext context, IDictionary<string, object> values)
            {
            }
        }
    }
}
