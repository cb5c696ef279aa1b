/*
 * Registers four help complement components as Autofac singletons. The repository sits behind its
 * interface, the record-to-business and business-to-DTO mappers are registered under their own
 * types, and the service sits behind IHelpComplementService.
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
    public class HelpComplementModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module HelpComplementModule");
            base.Load(builder);

            builder.RegisterType<HelpComplementRecordRepository>().As<IHelpComplementRecordRepository>().SingleInstance();

            builder.RegisterType<HelpComplementRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<HelpComplementBLLToDTOMapper>().SingleInstance();

            // Because the service is single-instance, whatever it takes in its constructor is held
            // for the container's lifetime as well.
            builder.RegisterType<HelpComplementService>().As<IHelpComplementService>().SingleInstance();
        }
    }
}
