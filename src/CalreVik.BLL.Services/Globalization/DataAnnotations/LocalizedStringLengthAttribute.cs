/*
 * String length validation whose error message is a translated label.
 */
using System.ComponentModel.DataAnnotations;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Globalization.DataAnnotations
{
    public class LocalizedStringLengthAttribute : StringLengthAttribute, IDataAnnotationAttribute
    {
        private readonly string _translationGroup;
        private readonly string _translationKey;

        public IUITranslationProvider TranslationProvider { get; set; }

        public LocalizedStringLengthAttribute(int maximumLength, string translationGroup, string translationKey)
            : base(maximumLength)
        {
            _translationGroup = translationGroup;
            _translationKey = translationKey;
        }

        /// <summary>
        /// Formats the label with the member name, then the maximum and minimum lengths in that
        /// order, so translated texts must place those arguments accordingly. MinimumLength is zero
        /// unless it was set on the attribute. The provider is resolved lazily, on the first call.
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            this.TranslationProvider = this.TranslationProvider ?? DependencyLocator.Container.Resolve<IUITranslationProvider>();
            return this.TranslationProvider.GetLabelFormat(_translationGroup, _translationKey, name, this.MaximumLength, this.MinimumLength);
        }
    }
}
