/*
 * Regular expression validation whose error message is a translated label formatted with the
 * validated member's name.
 */
using System.ComponentModel.DataAnnotations;
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Globalization.DataAnnotations
{
    public class LocalizedRegularExpressionAttribute : RegularExpressionAttribute, IDataAnnotationAttribute
    {
        private readonly string _translationGroup;
        private readonly string _translationKey;

        public IUITranslationProvider TranslationProvider { get; set; }

        public LocalizedRegularExpressionAttribute(string regex, string translationGroup, string translationKey)
            : base(regex)
        {
            _translationGroup = translationGroup;
            _translationKey = translationKey;
        }

        /// <summary>
        /// Resolves the provider from the container on first use unless one was assigned, and keeps
        /// it; the pattern itself is only passed to the base constructor.
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            TranslationProvider = TranslationProvider ?? DependencyLocator.Container.Resolve<IUITranslationProvider>();
            return this.TranslationProvider.GetLabelFormat(_translationGroup, _translationKey, name);
        }
    }
}
