/*
 * Registers the synonym management service behind its interface with Autofac's default
 * per-dependency lifetime, so each consumer receives its own instance of the service.
 */
using Autofac;
using CalreVik.BLL.Services.Synonyms;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Synonyms;

public class SynonymManagementModule : Module
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug($"Loading DI module {nameof(SynonymManagementModule)}");

        base.Load(builder);

        builder.RegisterType<SynonymManagementService>()
            .As<ISynonymManagementService>();
    }
}
