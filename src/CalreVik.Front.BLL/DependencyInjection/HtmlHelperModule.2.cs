/*
 * Autofac module that registers the translation HTML helper under its own concrete type, so
 * consumers ask for the class itself; a new instance is built per resolve.
 */
using Autofac;
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class HtmlHelperModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module HtmlHelperModule");
            base.Load(builder);

            builder.RegisterType<TranslationHtmlHelper>().As<TranslationHtmlHelper>();
        }
    }
}
