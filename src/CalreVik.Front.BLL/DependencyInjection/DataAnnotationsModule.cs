/*
 * Autofac module that lets the container build the localized validation attribute types with a
 * translation provider already attached. Each registration hooks OnActivated, which runs after
 * construction and passes the new instance to InitDataAnnotation, which sets TranslationProvider
 * from the resolving context.
 */
using Autofac;
using Autofac.Core;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class DataAnnotationsModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(DataAnnotationsModule));
            base.Load(builder);

            // Register data annotation attributes to use dependency injection with it.
            builder.RegisterType<LocalizedDisplayNameAttribute>().OnActivated(a => { InitDataAnnotation(a.Instance, a.Context);});
            builder.RegisterType<LocalizedRequiredAttribute>().OnActivated(a => { InitDataAnnotation(a.Instance, a.Context);});
            builder.RegisterType<LocalizedStringLengthAttribute>().OnActivated(a => { InitDataAnnotation(a.Instance, a.Context);});
            builder.RegisterType<LocalizedRegularExpressionAttribute>().OnActivated(a => { InitDataAnnotation(a.Instance, a.Context);});
            builder.RegisterType<LocalizedCompareAttribute>().OnActivated(a => { InitDataAnnotation(a.Instance, a.Context);});
        }

        /// <summary>
        /// Resolves IUITranslationProvider from the same component context; if none is registered,
        /// Resolve throws and the attribute's activation fails. Attribute instances that the
        /// runtime creates from declarations on members are not built by the container, so this
        /// never runs for them.
        /// </summary>
        private void InitDataAnnotation(IDataAnnotationAttribute activatedEventArgs, IComponentContext objContext)
        {
            activatedEventArgs.TranslationProvider = objContext.Resolve<IUITranslationProvider>();
        }
    }
}
