/*
 * Registers with Autofac the components for domain groups: the repository under
 * IDomainGroupsRecordRepository, the DAL-to-BLL and BLL-to-DTO mappers under their concrete types,
 * and the service under IDomainGroupService. All are SingleInstance, so one instance of each is
 * built per container and shared by every consumer.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Domains;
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
    public class DomainGroupModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DomainGroupModule");
            base.Load(builder);        

            //Register DAL services            

            builder.RegisterType<DomainGroupsRecordRepository>()
                .As<DAL.Repository.Abstractions.IDomainGroupsRecordRepository>()
                .SingleInstance();

            //Register DAL to BLL Mappers
            builder.RegisterType<DomainGroupsRecordDALToBLLMapper>().SingleInstance();

            //Register BLL to DTO Mappers
            builder.RegisterType<DomainGroupBLLToDTOMapper>().SingleInstance();




            // Register BLL services
            builder.RegisterType<DomainGroupService>()
                .As<Services.Abstractions.IDomainGroupService>()
                .SingleInstance();
        }
    }
}
