/*
 * Registers the help records components with Autofac. The repository and service sit behind their
 * interfaces and both mappers are under their concrete types. All are single shared instances
 * created on first resolution.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Help;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Help
{
    public class HelpModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            // Written each time a container builder loads this module, so the debug log shows when
            // modules load and in what order.
            Logger.Debug("Loading DI module HelpModule");
            base.Load(builder);

            builder.RegisterType<HelpRecordRepository>().As<IHelpRecordRepository>().SingleInstance();

            builder.RegisterType<HelpRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<HelpBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<HelpService>().As<IHelpService>().SingleInstance();
        }
    }
}
