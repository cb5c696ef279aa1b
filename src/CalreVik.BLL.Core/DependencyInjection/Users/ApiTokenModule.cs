/*
 * Puts the API token repository, its DAL-to-BLL and BLL-to-DTO mappers, and the API token service
 * into the Autofac container. Each is registered SingleInstance, so one object per container is
 * reused.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Users;
using CalreVik.BLL.Core.Mapping.DALToBLL.Users;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.BLL.Core.Services.Users;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository.Users;

namespace CalreVik.BLL.Core.DependencyInjection.Users
{
    /// <summary>
    /// Registers the repository, mappers and service of this kind of entity.
    /// </summary>
    public class ApiTokenModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(ApiTokenModule));
            base.Load(builder);

            builder.RegisterType<ApiTokensRecordRepository>().As<IApiTokensRecordRepository>().SingleInstance();
            builder.RegisterType<ApiTokensRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ApiTokenBLLToDTOMapper>().SingleInstance();
            // Any state this service keeps is shared by all its callers, since it is a single
            // instance.
            builder.RegisterType<ApiTokenService>().As<IApiTokenService>().SingleInstance();
        }
    }
}
