/*
 * Registers the workflow action category components with Autofac: the action category record
 * repository behind its interface, the two mappers by concrete type and the action category
 * service behind its interface, each as one shared instance per container.
 */
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Tags;
using CalreVik.BLL.Core.Services.Workflows;
using CalreVik.DAL.Repository.Abstractions;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection.Workflows
{
    public class ActionCategoryModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            // Written at Debug level, so it is visible only when NLog enables Debug for this
            // logger.
            Logger.Debug("Loading DI module " + nameof(ActionCategoryModule));
            base.Load(builder);

            // Fully qualified because the repository is in CalreVik.DAL.Repository, a
            // namespace this file does not import; the imported Tags namespace does not contain
            // it.
            builder.RegisterType<DAL.Repository.ActionCategoriesRecordRepository>().As<IActionCategoriesRecordRepository>().SingleInstance();
            
            builder.RegisterType<ActionCategoriesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ActionCategoryBLLToDTOMapper>().SingleInstance();
                        
            // Exposed only via IActionCategoryService; as a singleton, the repository and mappers
            // it is built with stay fixed for the container's lifetime.
            builder.RegisterType<ActionCategoryService>().As<IActionCategoryService>().SingleInstance();
        }
    }
}
