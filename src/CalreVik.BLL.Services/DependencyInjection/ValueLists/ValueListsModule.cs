/*
 * Registers four value-list services with Autofac: readout, list management, choice management and
 * field domain property management, each behind its interface with the default lifetime. The four
 * registrations do not depend on one another, so their order here matters only if another module
 * registers the same interface.
 */
using Autofac;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.ValueLists.FieldDomainProperties;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.ValueLists
{
    public class ValueListsModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(ValueListsModule)}");

            base.Load(builder);

            builder.RegisterType<ValueListsReadoutService>()
                .As<IValueListsReadoutService>();
            builder.RegisterType<ValueListsManagementService>()
                .As<IValueListsManagementService>();
            builder.RegisterType<ValueListChoicesManagementService>()
                .As<IValueListChoicesManagementService>();
            builder.RegisterType<FieldDomainPropertiesManagementService>()
                .As<IFieldDomainPropertiesManagementService>();
        }
    }
}
