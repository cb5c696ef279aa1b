/*
 * Autofac module that maps the export file-path service to its interface with the default
 * per-resolve lifetime.
 */
using Autofac;
using CalreVik.Front.BLL.Export;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ExportModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ExportModule");
            base.Load(builder);

            builder.RegisterType<ExportFilePathService>().As<IExportFilePathService>();
        }
    }
}
