/*
 * Autofac module registering TranslationHtmlHelper under its own type, with a debug log line when
 * loaded.
 */
using Autofac;
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class HtmlHelperModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(HtmlHelperModule));
            base.Load(builder);
            // As<TranslationHtmlHelper> is the same as AsSelf; a new helper is created per
            // resolve.
            builder.RegisterType<TranslationHtmlHelper>().As<TranslationHtmlHelper>();
        }
    }
}
