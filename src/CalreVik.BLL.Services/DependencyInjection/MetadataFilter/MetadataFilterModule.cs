/*
 * Binds IMetadataFilterService to MetadataFilterService; each resolve builds a new filter service,
 * so no state carries from one consumer to another through the container.
 */
using Autofac;
using CalreVik.BLL.Services.MetadataFilter;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.MetadataFilter;

public class MetadataFilterModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataFilterModule");
        base.Load(builder);
        builder.RegisterType<MetadataFilterService>().As<IMetadataFilterService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
