/*
 * Registers the acting-user component with Autofac: ActingUserManager is exposed as
 * IActingUserManager and kept as one shared instance per container, so every consumer that
 * resolves the interface receives the same object.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DependencyInjection;
using NLog;
using Module = Autofac.Module;

namespace CalreVik.BLL.Core.DependencyInjection
{
    /// <summary>
    /// Registration of hange tracking service dependencies
    /// </summary>
    public class ChangeTrackingModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ChangeTrackingModule");
            base.Load(builder);
            
            // Since this is SingleInstance, any acting-user state the object holds is seen by all
            // resolvers of IActingUserManager rather than being scoped per lifetime scope.
            builder.RegisterType<ActingUserManager>().As<IActingUserManager>().SingleInstance();

        }
    }
}
