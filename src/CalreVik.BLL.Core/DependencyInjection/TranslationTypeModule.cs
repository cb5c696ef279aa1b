/*
 * Sets up translation type data access, mapping and service registrations in Autofac, each
 * resolved as one instance shared for the container's lifetime.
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
    public class TranslationTypeModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(TranslationTypeModule));
            base.Load(builder);

            // Exposed solely as ITranslationTypesRecordRepository, not as its concrete class.
            builder.RegisterType<TranslationTypesRecordRepository>().As<ITranslationTypesRecordRepository>().SingleInstance();

            builder.RegisterType<TranslationTypesRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<TranslationTypeBLLToDTOMapper>().SingleInstance();

            // Consumers receive this service through ITranslationTypeService; since it is a single
            // instance, any state it holds is visible to all of them.
            builder.RegisterType<TranslationTypeService>().As<ITranslationTypeService>().SingleInstance();
        }
    }
}
