/*
 * Registers with Autofac the components for the association between domains and domain groups: the
 * repository under IDomainInDomainGroupsRecordRepository, the two mappers under their concrete
 * types, and the service under IDomainInDomainGroupService. Each is SingleInstance, so one shared
 * object per type serves all resolutions.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Domains.Associations;
using CalreVik.DAL.Repository;
using CalreVik.Framework.DependencyInjection;
using NLog;
using Module = Autofac.Module;

namespace CalreVik.BLL.Core.DependencyInjection
{
    /// <summary>
    /// Resgitration of DI dependencies
    /// </summary>
    public class DomainInDomainGroupModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DomainInDomainGroupModule");
            base.Load(builder);          

            //Register DAL services            

            builder.RegisterType<DomainInDomainGroupsRecordRepository>()
                .As<DAL.Repository.Abstractions.IDomainInDomainGroupsRecordRepository>()
                .SingleInstance();

            //Register DAL to BLL Mappers
            builder.RegisterType<DomainInDomainGroupsRecordDALToBLLMapper>().SingleInstance();

            //Register BLL to DTO Mappers
            builder.RegisterType<DomainInDomainGroupBLLToDTOMapper>().SingleInstance();


            // Register BLL services
            builder.RegisterType<DomainInDomainGroupService>()
                .As<Services.Abstractions.IDomainInDomainGroupService>()
                .SingleInstance();
        }
    }
}
