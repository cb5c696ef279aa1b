/*
 * Autofac module for sessions. It registers the sessions record repository, the DAL-to-BLL and
 * BLL-to-DTO mappers, and the session service, each SingleInstance so one object serves the whole
 * container.
 */
using Autofac;
using NLog;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Statistic;
using CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;
using CalreVik.BLL.Core.Services.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection.Statistic
{
    public class SessionModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module SessionModule");
            base.Load(builder);

            builder.RegisterType<SessionsRecordRepository>().As<ISessionsRecordRepository>().SingleInstance();
            builder.RegisterType<SessionRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<SessionBLLToDTOMapper>().SingleInstance();
            // Every consumer of ISessionService shares this single SessionService object, so any
            // state it holds is visible to all of them.
            builder.RegisterType<SessionService>().As<ISessionService>().SingleInstance();
        }
    }
}
