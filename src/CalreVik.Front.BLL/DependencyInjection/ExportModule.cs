/*
 * Autofac module mapping IExportFilePathService to ExportFilePathService, logging at debug level
 * when the container loads it.
 */
using Autofac;
using CalreVik.Front.BLL.Export;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ExportModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ExportModule));
            base.Load(builder);
            // Default lifetime, so a new instance per resolve.
            builder.RegisterType<ExportFilePathService>().As<IExportFilePathService>();
        }
    }
}
