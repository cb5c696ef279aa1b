/*
 * Registers the picture reader and the rescaler with Autofac, so that each is resolved through its
 * interface. PictureRescaleManager's constructor takes IPictureManager, so resolving the rescaler
 * depends on the first registration as well.
 */
using Autofac;
using CalreVik.Framework.ImageProcessing.Abstractions;
using NLog;
using Module = Autofac.Module;

namespace CalreVik.Framework.ImageProcessing.DependencyInjection
{
    /// <summary>
    /// Object manipulation related classes constructors dependency injections
    /// </summary>
    public class PictureManagementModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module PictureManagementModule");
            base.Load(builder);
            builder.RegisterType<PictureManager>().As<IPictureManager>();
            builder.RegisterType<PictureRescaleManager>().As<IPictureRescaleManager>();
        }
    }
}
