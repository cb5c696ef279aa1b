using Autofac;
using CalreVik.BLL.Services.Mail;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.Subscription;
using CalreVik.BLL.Services.Scheduling.Execution.Jobs;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection;

/// <summary>
/// Dependency injection container for emailing
/// </summary>
/// <seealso cref="Autofac.Module" />
public class EmailingModule : Module
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Override to add registrations to the container.
    /// </summary>
    /// <remarks>
    /// Note that the ContainerBuilder parameter is unique to this module.
    /// </remarks>
    /// <param name="builder">The builder through which components can be
    /// registered.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Logged at debug level so the order in which modules load can be traced.
        Logger.Debug("Loading DI module EmailingModule");
        base.Load(builder);
        // These two mail services use the default lifetime, so a new instance is made per resolve.
        builder.RegisterType<MailBuildingService>().As<IMailBuildingService>();
        builder.RegisterType<FavoriteMailService>().As<IFavoriteMailService>();
        builder.RegisterType<MetadataSubscribersMailService>().As<IMetadataSubscriptionMailService>();
        // The favourites job is a single shared instance for the whole container, unlike the
        // services above.
        builder.RegisterType<MailFavoriteJob>().SingleInstance();
    }
}
