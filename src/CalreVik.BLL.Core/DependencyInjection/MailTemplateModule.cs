/*
 * Registers the mail-template repository, its DAL-to-BLL and BLL-to-DTO mappers and
 * IMailTemplateService as Autofac singletons. The repository and service are exposed only through
 * their interfaces, the mappers only as their concrete classes.
 */
using Autofac;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class MailTemplateModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MailTemplateModule");

            base.Load(builder);

            builder.RegisterType<DAL.Repository.MailTemplatesRecordRepository>()
                .As<DAL.Repository.Abstractions.IMailTemplatesRecordRepository>()
                .SingleInstance();

            builder.RegisterType<Mapping.DALToBLL.MailTemplatesRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<Mapping.BLLToDTO.MailTemplateBLLToDTOMapper>()
                .SingleInstance();

            // As a singleton, the service keeps the dependencies it received when first built for
            // the rest of the container's lifetime.
            builder.RegisterType<Services.MailTemplateService>()
                .As<Services.Abstractions.IMailTemplateService>()
                .SingleInstance();
        }
    }
}
