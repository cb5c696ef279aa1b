/*
 * Registers five localized data-annotation attributes with Autofac and, through an activation
 * hook, gives each newly built instance a translation provider taken from the container. The
 * property is set only after construction, so it is not yet available inside the attributes'
 * constructors.
 */
using Autofac;
using Autofac.Core;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Session;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class DataAnnotationsModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module DataAnnotationsModule");
            base.Load(builder);

            // OnActivated runs after Autofac creates the instance, so resolving any of these five
            // types returns an object whose TranslationProvider is already filled.
            builder.RegisterType<LocalizedDisplayNameAttribute>().OnActivated(activatedEventArgs => InitDataAnnotation(activatedEventArgs.Instance, activatedEventArgs.Context));
            builder.RegisterType<LocalizedRequiredAttribute>().OnActivated(activatedEventArgs => InitDataAnnotation(activatedEventArgs.Instance, activatedEventArgs.Context));
            builder.RegisterType<LocalizedStringLengthAttribute>().OnActivated(activatedEventArgs => InitDataAnnotation(activatedEventArgs.Instance, activatedEventArgs.Context));
            builder.RegisterType<LocalizedRegularExpressionAttribute>().OnActivated(activatedEventArgs => InitDataAnnotation(activatedEventArgs.Instance, activatedEventArgs.Context));
            builder.RegisterType<LocalizedCompareAttribute>().OnActivated(activatedEventArgs => InitDataAnnotation(activatedEventArgs.Instance, activatedEventArgs.Context));
        }

        /// <summary>
        /// Despite its name, the first parameter is the attribute instance itself; the provider is
        /// resolved through the activation context at that moment.
        /// </summary>
        private void InitDataAnnotation(IDataAnnotationAttribute activatedEventArgs, IComponentContext objContext)
        {
            activatedEventArgs.TranslationProvider = objContext.Resolve<IUITranslationProvider>();
        }
    }
}
