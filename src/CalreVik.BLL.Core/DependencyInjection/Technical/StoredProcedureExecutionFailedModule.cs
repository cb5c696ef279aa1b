/*
 * Registers the repository, both mappers and the service for failed stored-procedure execution
 * records as container singletons. Autofac runs Load once when the module is added and resolves
 * constructor dependencies later, so the order of these four registrations does not matter.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Technical;
using CalreVik.BLL.Core.Mapping.DALToBLL.Technical;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Technical;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository.Technical;

namespace CalreVik.BLL.Core.DependencyInjection.Technical
{
    /// <summary>
    /// Registers the repository, mappers and service of this kind of entity.
    /// </summary>
    public class StoredProcedureExecutionFailedModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(StoredProcedureExecutionFailedModule));
            base.Load(builder);

            // Bound to its interface only, and one instance serves every consumer.
            builder.RegisterType<StoredProcedureExecutionsFailedRecordRepository>().As<IStoredProcedureExecutionsFailedRecordRepository>().SingleInstance();
            builder.RegisterType<StoredProcedureExecutionsFailedRecordDALToBLLMapper>().SingleInstance();
            // Resolvable by its concrete type only.
            builder.RegisterType<StoredProcedureExecutionsFailedBLLToDTOMapper>().SingleInstance();
            builder.RegisterType<StoredProcedureExecutionsFailedService>().As<IStoredProcedureExecutionsFailedService>().SingleInstance();
        }
    }
}
