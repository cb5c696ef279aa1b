/*
 * Registers the two uncrossed table services, one for updates and one for data formatting, each
 * behind its interface.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.DynamicGrid;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.DynamicGrid
{
    public class UncrossedTableUpdateModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module UncrossedTableUpdateModule");
            base.Load(builder);

            // Neither registration sets a lifetime, so Autofac builds a fresh instance on every
            // resolution and no state is shared between callers through these objects.
            builder.RegisterType<UncrossedTableUpdateService>().As<IUncrossedTableUpdateService>();
            builder.RegisterType<UncrossedTableDataFormattingService>().As<IUncrossedTableDataFormattingService>();
        }
    }
}
