/*
 * Autofac module mapping IMetadataFileAttachmentUpdateService to
 * MetadataFileAttachmentUpdateService, logging a debug line when loaded.
 */
using Autofac;
using CalreVik.Front.BLL.FileAttachment;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class MetadataFileAttachmentModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(MetadataFileAttachmentModule));
            base.Load(builder);
            // Registered without a lifetime, so every resolve builds a new instance, exposed only
            // through the interface.
            builder.RegisterType<MetadataFileAttachmentUpdateService>().As<IMetadataFileAttachmentUpdateService>();
        }
    }
}
