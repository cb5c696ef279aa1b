/*
 * Registers the metadata task email service behind its interface; without a lifetime call Autofac
 * builds a new instance for each resolve, so consumers never share an instance through the
 * container.
 */
using Autofac;
using CalreVik.BLL.Services.Tasks.TaskEmailing;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Tasks
{
    public class MetadataTaskEmailModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(MetadataTaskEmailModule)}");

            base.Load(builder);

            builder.RegisterType<MetadataTaskEmailService>()
                .As<IMetadataTaskEmailService>();
        }
    }
}
