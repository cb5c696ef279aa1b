/*
 * Wires the tagging feature into Autofac: repositories for tag categories, tags and tag
 * assignments, a DAL-to-BLL and BLL-to-DTO mapper pair for each of those three entities, and one
 * service per entity. Every registration is a single shared instance, so the three services and
 * their repositories live as long as the container.
 */
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Tags;
using CalreVik.BLL.Core.Mapping.DALToBLL.Tags;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Services.Tags;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.AISearch;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class TagModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(TagModule));
            base.Load(builder);

            // The three repositories are exposed only through their interfaces, while the mappers
            // below are resolved by concrete type.
            builder.RegisterType<TagCategoriesRecordRepository>().As<ITagCategoriesRecordRepository>().SingleInstance();
            builder.RegisterType<TagsRecordRepository>().As<ITagsRecordRepository>().SingleInstance();
            builder.RegisterType<TagAssignmentsRecordRepository>().As<ITagAssignmentsRecordRepository>().SingleInstance();
            
            builder.RegisterType<TagCategoryRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<TagCategoryBLLToDTOMapper>().SingleInstance();
            
            builder.RegisterType<TagRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<TagBLLToDTOMapper>().SingleInstance();
            
            builder.RegisterType<TagAssignmentRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<TagAssignmentBLLToDTOMapper>().SingleInstance();
            
            // All three services are singletons, so any of them that depends on another
            // registration here receives the same shared instance every time.
            builder.RegisterType<TagCategoryService>().As<ITagCategoryService>().SingleInstance();
            builder.RegisterType<TagService>().As<ITagService>().SingleInstance();
            builder.RegisterType<TagAssignmentService>().As<ITagAssignmentService>().SingleInstance();
        }
    }
}
