/*
 * Registers UserSearchService as IUserSearchService with a fresh instance per resolve; the module
 * sits with the security modules, though its types come from the UserSearch namespace.
 */
using Autofac;
using CalreVik.BLL.Services.UserSearch;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Security;

public class UserSearchModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module UserSearchModule");
        base.Load(builder);
        builder.RegisterType<UserSearchService>().As<IUserSearchService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
