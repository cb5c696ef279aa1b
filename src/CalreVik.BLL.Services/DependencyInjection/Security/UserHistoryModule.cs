/*
 * Binds IUserActionFactory to UserActionFactory and builds a new factory for each resolve; Load
 * logs its debug line, calls the base Load, then registers.
 */
using Autofac;
using CalreVik.BLL.Services.UserHistory;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserHistoryModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserHistoryModule");
        base.Load(builder);
        builder.RegisterType<UserActionFactory>().As<IUserActionFactory>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
