/*
 * Registers the licence-module repository, its DAL-to-BLL and BLL-to-DTO mappers and the
 * licence-module service with Autofac, each as one shared instance for the container's lifetime.
 */
using Autofac;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class LicenceModuleModule: Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module LicenceModuleModule");

            base.Load(builder);

            // Because an interface is given, the repository is reachable only as
            // ILicenceModulesRecordRepository; Autofac does not also expose it as
            // LicenceModulesRecordRepository unless AsSelf is added.
            builder.RegisterType<DAL.Repository.LicenceModulesRecordRepository>()
                .As<DAL.Repository.Abstractions.ILicenceModulesRecordRepository>()
                .SingleInstance();


            builder.RegisterType<Mapping.DALToBLL.LicenceModulesRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<Mapping.BLLToDTO.LicenceModuleBLLToDTOMapper>()
                .SingleInstance();


            builder.RegisterType<Services.Licences.LicenceModuleService>()
                .As<Services.Abstractions.Licences.ILicenceModuleService>()
                .SingleInstance();
        }
    }
}
