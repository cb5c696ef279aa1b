/*
 * Autofac module mapping IImportCsvModelService to its implementation and logging when loaded.
 */
using Autofac;
using CalreVik.Front.BLL.ImportCsvModelService;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ImportCsvModelModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ImportCsvModelModule));
            base.Load(builder);
            // Fully qualified because the simple name ImportCsvModelService resolves to the
            // namespace, not the class that shares its name.
            builder.RegisterType<ImportCsvModelService.ImportCsvModelService>().As<IImportCsvModelService>();
        }
    }
}
