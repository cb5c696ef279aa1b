/*
 * Autofac module that maps the CSV import service to its interface, one new instance per resolve;
 * the class is qualified by its namespace because the namespace has the same name.
 */
using Autofac;
using CalreVik.Front.BLL.ImportCsvModelService;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class ImportCsvModelModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module TagHelperModule");
            base.Load(builder);

            builder.RegisterType<ImportCsvModelService.ImportCsvModelService>()
                .As<IImportCsvModelService>();
        }
    }
}
