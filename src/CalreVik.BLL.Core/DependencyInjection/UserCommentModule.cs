/*
 * Wires user comment handling into Autofac; its repository is the metadata comments record
 * repository, and both mappers and the comment service are created once and shared.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.UserComments;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class UserCommentModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(UserCommentModule));
            base.Load(builder);

            builder.RegisterType<MetadataCommentsRecordRepository>().As<IMetadataCommentsRecordRepository>().SingleInstance();

            // The DAL-to-BLL mapper works on metadata comment records while the DTO mapper carries
            // the user comments name; both resolve by their own class names.
            builder.RegisterType<MetadataCommentRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<UserCommentsBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<UserCommentService>().As<IUserCommentService>().SingleInstance();
        }
    }
}
