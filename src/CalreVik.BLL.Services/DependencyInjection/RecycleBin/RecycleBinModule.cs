/*
 * Maps IDeletionManagementService to DeletionManagementService with a fresh instance per resolve;
 * only the interface is exposed, so injecting the concrete class would fail to resolve.
 */
using Autofac;
using CalreVik.BLL.Services.RecycleBin;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.RecycleBin;

public class RecycleBinModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module RecycleBinModule");
        base.Load(builder);
        builder.RegisterType<DeletionManagementService>().As<IDeletionManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
