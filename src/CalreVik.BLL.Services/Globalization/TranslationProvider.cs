using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Extensions;
using NLog;
using System;

namespace CalreVik.BLL.Services.Globalization
{
    /// <summary>
    /// Serves screen labels by group and key and record labels by entity; the language is the one
    /// passed in, else the one from TranslationContext. A missing label never yields null: it is
    /// replaced by a fallback value or a "Missing translation" text.
    /// </summary>
    public class TranslationProvider : IUITranslationProvider, IEntityTranslationProvider
    {
        private static readonly Logger Logger = LogManager.GetLogger("TranslationSystem");

        public ITranslationService TranslationService { get; set; }

        public ITranslationContext TranslationContext { get; set; }


        public TranslationProvider(ITranslationService translationService, ITranslationContext translationContext)
        {
            TranslationService = translationService;

            TranslationContext = translationContext;
        }

        /// <summary>
        /// Retourne le libellé de l'étiquette désignée par l'association translationGroup,translationKey pour la langue contextuelle si elle existe
        /// Sinon retourne le libellé de l'étiquette désignée par l'association translationGroup, translationKey pour la langue par défaut de l'application
        /// Si aucun des deux n'existe, retourne une valeur de substitution par défaut
        /// </summary>
        /// <param name="translationGroup"></param>
        /// <param name="translationKey"></param>
        /// <returns></returns>
        public string GetLabel(string translationGroup, string translationKey, ILanguage language = null)
        {
            var workingLanguage = language ?? TranslationContext.GetTranslationLanguage();

            var translation = TranslationService.GetTranslationForKey(translationGroup, translationKey, workingLanguage);

            // A label whose MainLabel is null is treated like a missing label and gets the
            // substitute text.
            return translation?.MainLabel ?? GetMissingSubstitute(translationGroup, translationKey);
        }

        /// <summary>
        /// Retourne le libellé mis en formes par les arguments args à partir de l'étiquette désignée par translationGroup,translationKey pour la langue de travail.
        /// Si aucune étiquette n'existe dans la langue de travail, retourne une valeur de substitution.
        /// </summary>
        /// <param name="translationGroup"></param>
        /// <param name="translationKey"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetLabelFormat(string translationGroup, string translationKey, ILanguage language, params object[] args)
        {
            var translation = ResolveTranslation(translationGroup, translationKey, language);

            // The substitute is returned unformatted, so the args are not shown when the label is
            // missing.
            return translation?.MainLabel is not null
                ? GetLabelFormatWithTranslationLabel(translation, args)
                : GetMissingSubstitute(translationGroup, translationKey);
        }

        /// <summary>
        /// Retourne le libellé mis en formes par les arguments args à partir de l'étiquette désignée par translationGroup,translationKey dans la langue contextuelle
        /// Si aucune étiquette n'existe dans la langue contextuelle, retourne une valeur de substitution.
        /// </summary>
        /// <param name="translationGroup"></param>
        /// <param name="translationKey"></param>
        /// <returns></returns>
        public string GetLabelFormat(string translationGroup, string translationKey, params object[] args)
        {
            var translation = ResolveTranslation(translationGroup, translationKey);

            return translation?.MainLabel is not null
                ? GetLabelFormatWithTranslationLabel(translation, args)
                : GetMissingSubstitute(translationGroup, translationKey);
        }

        /// <summary>
        /// A label whose placeholders don't match the args makes string.Format throw; the raw label
        /// is then returned instead, so a bad label or call never breaks the screen. Example: "{0}
        /// of {1}" with one arg returns "{0} of {1}".
        /// </summary>
        private string GetLabelFormatWithTranslationLabel(TranslationLabel translation, params object[] args)
        {
            try
            {
                return string.Format(translation.MainLabel, args);
            }
            catch (Exception ex)
            {
                // Logged at Info rather than Error, because the caller still gets a usable text.
                Logger.Info(ex, $"Invalid call to GetLabelFormat for {translation.PrintableIdentifier} with args count {args.Length}");
                return translation.MainLabel;
            }
        }

        /// <summary>
        /// Uses the same language rule as GetLabel: the passed language wins, else the context
        /// language.
        /// </summary>
        private TranslationLabel ResolveTranslation(string translationGroup, string translationKey, ILanguage language = null)
        {
            var workinglanguage = language ?? TranslationContext.GetTranslationLanguage();
            var translation = TranslationService.GetTranslationForKey(translationGroup, translationKey, workinglanguage);
            return translation;
        }
        private string GetMissingSubstitute(string translationGroup, string translationKey)
        {
            return $"Missing translation : {translationGroup}/{translationKey}";
        }


        /// <summary>
        /// Retourne le libellé principale de l'entité.
        /// Si fallbackValue, retourne fallbackValue
        /// Sinon retourne une valeur de substitution
        /// </summary>
        /// <param name="entity">Entité</param>
        /// <param name="fallbackValue">valeur de substitution facultative si entité non trouvée</param>
        /// <returns></returns>
        public string GetLabel(ITranslatableEntity entity, string fallbackValue = null, ILanguage language = null)
        {
            var translation = ResolveTranslation(entity, language);

            return translation?.MainLabel ?? GetMissingSubstitute(entity, fallbackValue);
        }

        /// <summary>
        /// Retourne le libellé du type demandé de l'entité.
        /// Voir <see cref="TranslationLabelTypes"/>
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="fallbackValue"></param>
        /// <param name="labelType"></param>
        /// <returns></returns>
        public string GetLabel(ITranslatableEntity entity, TranslationLabelTypes labelType, string fallbackValue = null, ILanguage language = null)
        {
            var translation = ResolveTranslation(entity, language);

            // A label type with no value on an existing translation also falls back, as if no
            // translation existed.
            return translation?.GetLabelValue(labelType) ?? GetMissingSubstitute(entity, fallbackValue);
        }

        private TranslationLabel ResolveTranslation(ITranslatableEntity entity, ILanguage language = null)
        {
            var workinglanguage = language ?? TranslationContext.GetTranslationLanguage();
            // GetValueOrThrow makes an entity without an Id fail here instead of falling back, so
            // only saved entities can be translated.
            var translation = TranslationService.GetTranslationForElementId(entity.TranslationGroupKey, entity.Id.GetValueOrThrow(), workinglanguage);
            return translation;
        }
        private string GetMissingSubstitute(ITranslatableEntity entity, string fallbackValue)
        {
            // An empty string counts as a given fallback here; only null leads to the generated
            // text.
            if (fallbackValue != null)
                return fallbackValue;
            return $"Missing translation : {entity.PrintableIdentifier}";
        }
    }
}
