/*
 * Registers five tag helper classes under their own concrete types, each with a new instance per
 * resolve, so they can be resolved by class from the container. None is mapped to an interface.
 */
using Autofac;
using CalreVik.Front.BLL.MVC.TagHelpers;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class TagHelperModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module TagHelperModule");
            base.Load(builder);

            builder.RegisterType<TranslationTagHelper>();
            builder.RegisterType<MetadataPictureTagHelper>();
            builder.RegisterType<MetadataStateColorTagHelper>();
            builder.RegisterType<MetadataTypePictureTagHelper>();
            builder.RegisterType<MenuPictureTagHelper>();
        }
    }
}
