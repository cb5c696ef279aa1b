/*
 * Registers the assignment repository, both assignment mappers and the assignment service with the
 * Autofac builder when the module is loaded. Every registration is SingleInstance, so each type is
 * built once per container and then shared.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Task;
using CalreVik.BLL.Core.Mapping.DALToBLL.Task;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Services.Task;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository.Tasks;

namespace CalreVik.BLL.Core.DependencyInjection.Task
{
    /// <summary>
    /// Registers the repository, mappers and service of this kind of entity.
    /// </summary>
    public class AssignmentModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(AssignmentModule));
            base.Load(builder);

            // Exposed only as IAssignmentRecordRepository, so resolving the concrete repository
            // class itself would fail.
            builder.RegisterType<AssignmentRecordRepository>().As<IAssignmentRecordRepository>().SingleInstance();
            builder.RegisterType<AssignmentRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<AssignmentBLLToDTOMapper>().SingleInstance();
            builder.RegisterType<AssignmentService>().As<IAssignmentService>().SingleInstance();
        }
    }
}
