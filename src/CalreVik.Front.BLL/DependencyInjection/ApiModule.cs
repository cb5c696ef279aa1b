/*
 * Autofac module mapping IApiCacheService to ApiCacheService, with a debug log line when the
 * container loads it.
 */
using Autofac;
using CalreVik.Front.BLL.Api.Cache;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ApiModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ApiModule));
            base.Load(builder);
            // No lifetime is set, so each resolve gets a new instance.
            builder.RegisterType<ApiCacheService>().As<IApiCacheService>();
        }
    }
}
