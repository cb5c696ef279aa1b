/*
 * Compare validation whose error message comes from a translation key, formatted with a property
 * name.
 */
using System.ComponentModel.DataAnnotations;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Globalization.DataAnnotations
{
    public class LocalizedCompareAttribute : CompareAttribute, IDataAnnotationAttribute
    {
        private readonly string _translationGroup;
        private readonly string _translationKey;

        public IUITranslationProvider TranslationProvider { get; set; }

        public LocalizedCompareAttribute(string otherProperty, string translationGroup, string translationKey)
            : base(otherProperty)
        {
            _translationGroup = translationGroup;
            _translationKey = translationKey;
            // This runs the override below at construction, so the container must be able to
            // resolve the provider whenever the attribute is instantiated; the stored message is
            // formatted with the other property's name.
            ErrorMessage = FormatErrorMessage(otherProperty);
        }

        public override string FormatErrorMessage(string name)
        {
            TranslationProvider = TranslationProvider ?? DependencyLocator.Container.Resolve<IUITranslationProvider>();
            return this.TranslationProvider.GetLabelFormat(_translationGroup, _translationKey, name);
        }
    }
}
