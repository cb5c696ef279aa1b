/*
 * Adds the translation item repository, its two mappers and the translation item service to an
 * Autofac container as shared singletons.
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
    public class TranslationItemModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(TranslationItemModule));
            base.Load(builder);

            builder.RegisterType<TranslationItemsRecordRepository>().As<ITranslationItemsRecordRepository>().SingleInstance();

            // Registered without an interface, so consumers take these mappers by class type; one
            // instance of each serves every consumer, including concurrent callers.
            builder.RegisterType<TranslationItemsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<TranslationItemBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<TranslationItemService>().As<ITranslationItemService>().SingleInstance();
        }
    }
}
