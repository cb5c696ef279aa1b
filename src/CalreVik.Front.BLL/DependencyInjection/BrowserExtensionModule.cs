/*
 * Autofac module, visible only inside this assembly, that maps IBrowserExtensionService to
 * BrowserExtensionService and logs at debug level when loaded.
 */
using Autofac;
using CalreVik.Front.BLL.BrowserExtension;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    internal class BrowserExtensionModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(BrowserExtensionModule));
            base.Load(builder);
            // Default lifetime, so every resolve creates a new instance.
            builder.RegisterType<BrowserExtensionService>().As<IBrowserExtensionService>();
        }
    }
}
