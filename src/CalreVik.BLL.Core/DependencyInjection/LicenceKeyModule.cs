/*
 * Registers the licence-key repository, its two mappers and the licence-key service as Autofac
 * singletons, so one object of each is shared for the container's lifetime.
 */
using Autofac;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class LicenceKeyModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module LicenceKeyModule");

            base.Load(builder);
            
            // The repository's interface comes from DAL.Repository, not from
            // DAL.Repository.Abstractions as in the sibling modules; a consumer must request
            // exactly this type to receive the repository.
            builder.RegisterType<DAL.Repository.LicenceKeysRecordRepository>()
                .As<DAL.Repository.ILicenceKeysRecordRepository>()
                .SingleInstance();


            builder.RegisterType<Mapping.DALToBLL.LicenceKeysRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<Mapping.BLLToDTO.LicenceKeyBLLToDTOMapper>()
                .SingleInstance();


            builder.RegisterType<Services.Licences.LicenceKeyService>()
                .As<Services.Abstractions.Licences.ILicenceKeyService>()
                .SingleInstance();
        }
    }
}
