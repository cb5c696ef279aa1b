/*
 * Top-level Autofac module for the data-access layer, so a host registers only this one module and
 * gets the framework's global dependencies followed by the database and seeding modules.
 */
using Autofac;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.DAL.DependencyInjection
{
    public class GlobalDALModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(GlobalDALModule));
            base.Load(builder);
            // Framework dependencies go in first, and under Autofac's default a later registration
            // of the same service overrides an earlier one.
            builder.RegisterModule<GlobalFrameworkDependenciesModule>();
            builder.RegisterModule<DatabaseModule>();
            builder.RegisterModule<SeedingModule>();
        }
    }
}
