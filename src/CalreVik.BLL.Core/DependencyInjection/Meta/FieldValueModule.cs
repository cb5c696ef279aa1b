/*
 * Registers the field value components with Autofac. The repository, three mappers and two
 * services are singletons, and a factory uses the default lifetime. The field value service
 * answers two interfaces from one instance. The search service registered here is also registered
 * in FieldModule.
 */
using Autofac;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Mapping.BLLToAISearch;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Meta
{
    public class FieldValueModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module FieldValueModule");
            base.Load(builder);

            builder.RegisterType<FieldValuesRecordRepository>().As<IFieldValuesRecordRepository>().SingleInstance();

            builder.RegisterType<FieldValuesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FieldValueBLLToDTOMapper>().SingleInstance();

            // Resolved by concrete type like the other two mappers, and shared as one instance.
            builder.RegisterType<FieldValueBLLToAISearchMapper>().SingleInstance();

            // One registration exposes both interfaces, so they resolve to the same single instance
            // and state set through one is visible through the other.
            builder.RegisterType<FieldValueService>().As<IFieldValueService>().As<IFieldValueScheduleExecutionSetter>().SingleInstance();
            // This is the same registration as in FieldModule, so whichever module is registered
            // later supplies the instance for a single IFieldValueSearchService resolution.
            builder.RegisterType<FieldValueSearchService>().As<IFieldValueSearchService>().SingleInstance();

            // Registered by concrete type with no lifetime call, so each resolution of
            // FieldValueFactory creates a new factory.
            builder.RegisterType<FieldValueFactory>();
        }
    }
}
