/*
 * Registers the tag transformation manager behind its interface with Autofac's default
 * per-dependency lifetime.
 */
using Autofac;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.TagTransformationManager;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.TagTransformationManager
{
    public class TagTransformationManagerModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(TagTransformationManagerModule)}");

            base.Load(builder);

            // The name is fully qualified because the simple name TagTransformationManager would
            // bind to the enclosing namespace of that name, not to the class.
            builder.RegisterType<CalreVik.BLL.Services.TagTransformationManager.TagTransformationManager>()
                .As<ITagTransformationManager>();
        }
    }
}
