/*
 * Registers with Autofac the data type components: the repository under
 * IDataTypesRecordRepository, the DAL-to-BLL and BLL-to-DTO mappers under their concrete types,
 * the service under IDataTypeService, and a protected-string manager under its own interface.
 * Every registration is SingleInstance, so the container shares one object per type.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.DAL.Repository;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.DependencyInjection;
using NLog;
using Module = Autofac.Module;

namespace CalreVik.BLL.Core.DependencyInjection
{
    /// <summary>
    /// Resgitration of DI dependencies
    /// </summary>
    public class DataTypeModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DataTypeModule");
            base.Load(builder);

            //Register DAL services            

            builder.RegisterType<DataTypesRecordRepository>()
                .As<DAL.Repository.Abstractions.IDataTypesRecordRepository>()
                .SingleInstance();

            //Register DAL to BLL Mappers
            builder.RegisterType<DataTypesRecordDaltoBLLMapper>().SingleInstance();

            //Register BLL to DTO Mappers
            builder.RegisterType<DataTypeBlltoDTOMapper>().SingleInstance();



            // Register BLL services
            builder.RegisterType<DataTypeService>()
                .As<Services.Abstractions.IDataTypeService>()
                .SingleInstance();

            // The protected-string manager is registered here as well, as a singleton behind
            // IDataTypeProtectedStringManager, so everything resolving that interface shares its
            // one instance.
            builder.RegisterType<Utilities.DataTypes.DataTypeProtectedStringManager>()
                .As<Utilities.DataTypes.Abstractions.IDataTypeProtectedStringManager>()
                .SingleInstance();
        }
    }
}
