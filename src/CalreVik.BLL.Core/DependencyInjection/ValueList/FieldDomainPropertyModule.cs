/*
 * When Autofac loads this module, it registers the field domain properties repository and service
 * behind their interfaces and the two mappers under their own types, all as single shared
 * instances.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.ValueList;
using CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.ValueList;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection.ValueList
{
    /// <summary>
    /// Registers the repository, mappers and service of this kind of entity.
    /// </summary>
    public class FieldDomainPropertyModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(FieldDomainPropertyModule));
            // Called before the registrations; the module's own work is the four lines below.
            base.Load(builder);

            builder.RegisterType<FieldDomainPropertiesRecordRepository>().As<IFieldDomainPropertiesRecordRepository>().SingleInstance();
            builder.RegisterType<FieldDomainPropertiesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<FieldDomainPropertyBLLToDTOMapper>().SingleInstance();
            // The service class name is plural, FieldDomainPropertiesService, while the module
            // name is singular.
            builder.RegisterType<FieldDomainPropertiesService>().As<IFieldDomainPropertiesService>().SingleInstance();
        }
    }
}
