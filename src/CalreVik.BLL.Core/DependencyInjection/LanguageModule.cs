/*
 * Registers the language repository, its DAL-to-BLL and BLL-to-DTO mappers and the language
 * service as Autofac singletons: the repository and service behind interfaces, the mappers as
 * their own classes.
 */
using Autofac;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class LanguageModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module LanguageModule");

            base.Load(builder);

            builder.RegisterType<DAL.Repository.LanguagesRecordRepository>()
                .As<DAL.Repository.Abstractions.ILanguagesRecordRepository>()
                .SingleInstance();


            builder.RegisterType<Mapping.DALToBLL.LanguagesRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<Mapping.BLLToDTO.LanguageBLLToDTOMapper>()
                .SingleInstance();


            // One LanguageService object serves every consumer for the container's lifetime, so
            // anything it keeps in fields is shared across them.
            builder.RegisterType<Services.Globalization.LanguageService>()
                .As<Services.Globalization.Abstractions.ILanguageService>()
                .SingleInstance();
        }
    }
}
