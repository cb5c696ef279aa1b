/*
 * Autofac module that maps the metadata file-attachment update service to its interface; with no
 * lifetime given, each resolve creates a separate instance.
 */
using Autofac;
using CalreVik.Front.BLL.FileAttachment;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class MetadataFileAttachmentModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module MetadataFileAttachmentModule");
            base.Load(builder);

            builder.RegisterType<MetadataFileAttachmentUpdateService>()
                .As<IMetadataFileAttachmentUpdateService>();
        }
    }
}
