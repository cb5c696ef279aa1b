/*
 * Registers the favorites components with Autofac. The records repository sits behind
 * IFavoritesRecordRepository, the two mappers are registered by concrete type, and the favorite
 * service sits behind IFavoriteService. Each is one instance shared by all resolutions from the
 * container.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Meta
{
    public class FavoriteModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FavoriteModule");
            base.Load(builder);

            builder.RegisterType<FavoritesRecordRepository>().As<IFavoritesRecordRepository>().SingleInstance();

            // The mappers have no As call, so a constructor must ask for
            // FavoritesRecordDALToBLLMapper or FavoriteBLLToDTOMapper itself rather than for an
            // interface.
            builder.RegisterType<FavoritesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FavoriteBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<FavoriteService>().As<IFavoriteService>().SingleInstance();
        }
    }
}
