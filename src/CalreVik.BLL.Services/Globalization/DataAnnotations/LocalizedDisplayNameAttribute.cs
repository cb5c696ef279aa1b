/*
 * Display name attribute whose text is read from a translation group and key each time DisplayName
 * is requested.
 */
using System.ComponentModel;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Globalization.DataAnnotations
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute, IDataAnnotationAttribute
    {
        private readonly string _translationGroup;
        private readonly string _translationKey;

        public IUITranslationProvider TranslationProvider { get; set; }

        public override string DisplayName
        {
            get
            {
                TranslationProvider = TranslationProvider ?? DependencyLocator.Container.Resolve<IUITranslationProvider>();
                return TranslationProvider.GetLabel(_translationGroup, _translationKey, null);
            }
        }

        /// <summary>
        /// The base receives null because the overridden DisplayName getter never reads the base
        /// value; the provider is resolved from the container lazily, on first access.
        /// </summary>
        public LocalizedDisplayNameAttribute(string translationGroup, string translationKey)
            : base(null)
        {
            _translationGroup = translationGroup;
            _translationKey = translationKey;
        }
    }
}
