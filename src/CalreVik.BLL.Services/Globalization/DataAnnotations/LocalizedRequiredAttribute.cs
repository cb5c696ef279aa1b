/*
 * Required validation with a translated error message, taken from a given group and key or from a
 * generic required-field label.
 */
using System.ComponentModel.DataAnnotations;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Globalization.DataAnnotations
{
    public class LocalizedRequiredAttribute : RequiredAttribute, IDataAnnotationAttribute
    {
        private readonly string _translationGroup;
        private readonly string _translationKey;

        public IUITranslationProvider TranslationProvider { get; set; }

        /// <summary>
        /// Leaves group and key null, so FormatErrorMessage falls back to the generic
        /// required-field label.
        /// </summary>
        public LocalizedRequiredAttribute()
        {
        }

        public LocalizedRequiredAttribute(string translationGroup, string translationKey)
        {
            _translationGroup = translationGroup;
            _translationKey = translationKey;
        }

        public override string FormatErrorMessage(string name)
        {
            TranslationProvider = TranslationProvider ?? DependencyLocator.Container.Resolve<IUITranslationProvider>();
            // Group and key are used only when both are non-empty; if either is missing, the
            // generic label is formatted with the member name instead.
            if (string.IsNullOrEmpty(_translationGroup) || string.IsNullOrEmpty(_translationKey))
            {
                return this.TranslationProvider.GetLabelFormat("Generic.Errors", "requiredFieldMessage", name);
            }

            return this.TranslationProvider.GetLabelFormat(_translationGroup, _translationKey, name);
        }
    }
}
