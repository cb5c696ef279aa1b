/*
 * Autofac module that registers the data-access services: one shared context provider, the model
 * helpers, an open generic unit of work and the model consistency checker.
 */
using Autofac;
using CalreVik.Framework.DAL.EF6.UnitOfWork;

namespace CalreVik.DAL.DependencyInjection
{
    public class DatabaseModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(DatabaseModule));
            base.Load(builder);
            // SingleInstance makes every resolution share one provider for the container's
            // lifetime, while the other registrations here use Autofac's default of a new instance
            // per resolution.
            builder.RegisterType<Model.CalreVikContextProvider>().SingleInstance();

            builder.RegisterType<Model.ModelHelper.CalreVikModelHelper>().As<Model.ModelHelper.ICalreVikModelHelper>();
            builder.RegisterType<Model.ModelHelper.TranslationModelHelper>();

            // Open generic registration, so resolving IUnitOfWork<T> for any T yields a
            // UnitOfWork<T>.
            builder.RegisterGeneric(typeof(UnitOfWork<>))
                .As(typeof(IUnitOfWork<>));

            builder.RegisterType<Model.ConsistencyChecker.CalreVikModelConsistencyChecker>().As<Model.ConsistencyChecker.ICalreVikModelConsistencyChecker>();
        }
    }
}
