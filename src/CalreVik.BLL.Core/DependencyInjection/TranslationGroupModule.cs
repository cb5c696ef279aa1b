/*
 * Registers translation group persistence, mapping and service components with Autofac, each
 * created once per container and reused by every consumer.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Services.Globalization;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class TranslationGroupModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(TranslationGroupModule));
            base.Load(builder);

            // Only the interface is exposed, so a request for the concrete
            // TranslationGroupsRecordRepository class would fail to resolve.
            builder.RegisterType<TranslationGroupsRecordRepository>().As<ITranslationGroupsRecordRepository>().SingleInstance();

            builder.RegisterType<TranslationGroupsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<TranslationGroupBLLToDTOMapper>().SingleInstance(); 

            // Autofac uses the last registration, so a later module registering
            // ITranslationGroupService would replace this one as the default.
            builder.RegisterType<TranslationGroupService>().As<ITranslationGroupService>().SingleInstance();
        }
    }
}
