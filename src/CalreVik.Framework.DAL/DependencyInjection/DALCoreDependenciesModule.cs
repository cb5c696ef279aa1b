/*
 * Registers the data-access services in an Autofac container. Connection string and setting
 * resolution, connection string parsing, model helpers and consistency checks each get a new
 * instance per resolution, which is the Autofac default. The stored procedure and AI search
 * services are shared single instances.
 */
using Autofac;
using CalreVik.Framework.DAL.AISearch;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Base.ConnectionStringResolver;
using CalreVik.Framework.DAL.Base.SettingResolver;
using CalreVik.Framework.DAL.EF6;
using CalreVik.Framework.DAL.StoredProcedureExecution;

namespace CalreVik.Framework.DAL.DependencyInjection
{
    /// <summary>
    /// Services of the data-access framework.
    /// </summary>
    public class DALCoreDependenciesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<AppConfigurationConnectionStringResolver>().As<IConnectionStringResolver>();
            builder.RegisterType<AppConfigurationSettingResolver>().As<ISettingResolver>();
            builder.RegisterType<EFConnectionStringParser>().As<IConnectionStringParser>();
            builder.RegisterType<DBModelHelper>().As<IDBModelHelper>();
            builder.RegisterType<DBModelConsistencyChecker>().As<IDBModelConsistencyChecker>();
            // One instance: its queue and locks run the queued procedures one at a time.
            builder.RegisterType<StoredProcedureExecutionService>().As<IStoredProcedureExecutionService>().SingleInstance();
            // Shared too: every consumer of the AI search interface gets the same object for the
            // container's lifetime.
            builder.RegisterType<AiSearchService>().As<IAiSearchService>().SingleInstance();
        }
    }
}
