/*
 * Registers category management and type management for metadata, each behind its interface with a
 * per-resolve lifetime. The two registrations are unrelated, so either line can move to another
 * loaded module without changing what resolves.
 */
using Autofac;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class MetadataTypeManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module MetadataTypeManagementModule");
        base.Load(builder);
        builder.RegisterType<MetadataCategoryManagementService>().As<IMetadataCategoryManagementService>();
        builder.RegisterType<MetadataTypesManagementService>().As<IMetadataTypeManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
