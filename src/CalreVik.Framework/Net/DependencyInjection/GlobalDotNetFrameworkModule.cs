/*
 * Registers the HTTP client provider and wrapper, and pulls in CryptographyModule's registrations.
 */
using Autofac;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Net.GenericHttpClient;

namespace CalreVik.Framework.Net.DependencyInjection
{
    /// <summary>
    /// Framework services built on .NET's own: HTTP calls and cryptography
    /// </summary>
    public class GlobalDotNetFrameworkModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(GlobalDotNetFrameworkModule));
            base.Load(builder);
            // PreserveExistingDefaults keeps an IHttpClientProvider registered earlier as the one
            // resolved; this single-instance provider then serves only as a fallback.
            builder.RegisterType<DefaultHttpClientProvider>().As<IHttpClientProvider>().SingleInstance().PreserveExistingDefaults();
            // The wrapper has the default lifetime, so each resolution gets a new one.
            builder.RegisterType<HttpClientWrapper>().As<IHttpClientWrapper>();
            builder.RegisterModule<CryptographyModule>();
        }
    }
}
