/*
 * Supplies a description text looked up by translation group and key instead of a fixed string.
 */
using System.ComponentModel;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Globalization.Attributes
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _translationGroup;
        private readonly string _translationKey;

        public IUITranslationProvider TranslationProvider { get; set; }

        public LocalizedDescriptionAttribute(string translationGroup, string translationKey)
        {
            _translationGroup = translationGroup;
            _translationKey = translationKey;
        }

        public override string Description
        {
            get
            {
                // The provider is resolved from the container on first read unless one was
                // assigned, and is then kept. The label itself is fetched again on every read,
                // with no format argument.
                TranslationProvider = TranslationProvider ?? DependencyLocator.Container.Resolve<IUITranslationProvider>();
                return TranslationProvider.GetLabel(_translationGroup, _translationKey, null);
            }
        }
    }
}
