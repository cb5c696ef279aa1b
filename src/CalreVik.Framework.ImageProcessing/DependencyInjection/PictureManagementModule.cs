/*
 * Autofac module that registers both picture services against their interfaces with the default
 * per-dependency lifetime. As a result, PictureRescaleManager gets its IPictureManager constructor
 * argument from the container.
 */
using Autofac;
using CalreVik.Framework.ImageProcessing.Abstractions;
using NLog;

namespace CalreVik.Framework.ImageProcessing.DependencyInjection;

public class PictureManagementModule : Module
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module " + nameof(PictureManagementModule));

        base.Load(builder);

        builder.RegisterType<PictureManager>().As<IPictureManager>();
        builder.RegisterType<PictureRescaleManager>().As<IPictureRescaleManager>();
    }
}
