/*
 * Holds the five label texts of one translation item in one language. The language is looked up
 * through the injected language service on each read, and the group comes through the item. Reads
 * and writes by label type go through TranslationValuesTools. SetTranslationValues and
 * GetModifyLabelType loop over every TranslationLabelTypes value with the same null rule, so for
 * the same source and flag the list returned is exactly the set of types the setter would write.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    [DebuggerDisplay("TranslationLabel Id={Id}")]
    public class TranslationLabel : IIdentifiable, IValidatable, ITranslationValues
    {
        private readonly ILanguageService _languageService;

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"TranslationLabel:{Id.SafeToString()}";

        public TranslationLabel(ILanguageService languageService)
        {
            // The service is required here, because the Language getter and therefore Validate
            // call it without a check.
            _languageService = languageService ?? throw new ArgumentNullException(nameof(languageService));
        }

        /// <summary>
        /// Sets only the item and language, and all label texts stay null until they are set.
        /// </summary>
        public TranslationLabel(ILanguageService languageService, TranslationItem translationItem, long languageId) : this(languageService)
        {
            this.TranslationItem = translationItem;
            this.LanguageId = languageId;
        }

        public long? Id { get; set; }

        public long? LanguageId { get; set; }
        public string MainLabel { get; set; }

        public string LongLabel { get; set; }
        public string Tooltip { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }

        public Language? Language
        {
            get
            {
                if (!LanguageId.HasValue) return null;
                // Looked up again on each read. A missing LanguageId, or a null result from the
                // service, both make Validate report a missing Language.
                return _languageService.GetById(LanguageId.Value, false);
            }
        }
        public TranslationItem TranslationItem { get; set; }
        public TranslationGroup? TranslationGroup => TranslationItem?.TranslationGroup;

        /// <summary>
        /// MemberwiseClone copies references, so the copy shares its TranslationItem and language
        /// service with this label.
        /// </summary>
        public TranslationLabel ShallowCopy()
        {
            return (TranslationLabel)this.MemberwiseClone();
        }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            if (TranslationItem == null)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRelatedEntity, nameof(TranslationItem), null);

            // TranslationGroup comes from TranslationItem, so a missing item gives two errors, one
            // for the item and one for the group.
            if (TranslationGroup == null)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRelatedEntity, nameof(TranslationGroup), null);

            if (Language == null)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRelatedEntity, nameof(Language), null);
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            return !this.Validate(modelAnomalyFactory).Any();
        }

        public string GetLabelValue(TranslationLabelTypes labelType)
        {
            return TranslationValuesTools.GetLabelValue(this, labelType);
        }

        public void SetLabelValue(TranslationLabelTypes labelType, string value)
        {
            TranslationValuesTools.SetLabelValue(this, labelType, value);
        }

        /// <summary>
        /// Change TranslationLabel with value from values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="preserveExistingIfNewNull">If new value = null, preserve present value.</param>
        /// <returns></returns>
        public bool SetTranslationValues(ITranslationValues values, bool preserveExistingIfNewNull = true)
        {
            // An enum value that TranslationValuesTools does not map makes the loop throw
            // InvalidOperationException.
            IEnumerable<TranslationLabelTypes> translationLabelTypes = EnumTools.GetValues<TranslationLabelTypes>();
            bool hasChanges = false;
            foreach (var translationLabelType in translationLabelTypes)
            {
                // A type is written when the texts differ and either the new text is non-null or
                // nulls are not kept for that type. For example, with preserve true, a null new
                // MainLabel leaves "Save" in place, but a null new Description overwrites "x".
                if ((!AllowNullValue(translationLabelType, preserveExistingIfNewNull) || values.GetLabelValue(translationLabelType) != null)
                && GetLabelValue(translationLabelType) != values.GetLabelValue(translationLabelType))
                {
                    this.SetLabelValue(translationLabelType, values.GetLabelValue(translationLabelType));
                    // The result is true if at least one type was written.
                    hasChanges = true;
                }
            }

            return hasChanges;
        }

        /// <summary>
        /// Get TranslationLabelType list having different value between this and values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="ignoreNulls">If src = null, act like they are identical</param>
        /// <returns></returns>
        public List<TranslationLabelTypes> GetModifyLabelType(ITranslationValues values, bool ignoreNulls = true)
        {
            List<TranslationLabelTypes> diffLabels = new List<TranslationLabelTypes>();
            foreach (var translationLabelType in EnumTools.GetValues<TranslationLabelTypes>())
            {
                // The ! covers both sides of the ||, so a type is listed when its texts differ and
                // it is not a case of a null-allowed type with a null new value. With ignoreNulls
                // true, a null new Tooltip is skipped, while a null new Abbreviation against "Ab"
                // is listed.
                if (!(AllowNullValue(translationLabelType, ignoreNulls) && values.GetLabelValue(translationLabelType) == null || (values.GetLabelValue(translationLabelType) == this.GetLabelValue(translationLabelType)))
                    )
                {
                    diffLabels.Add(translationLabelType);
                }
            }

            return diffLabels;
        }

        private bool AllowNullValue(TranslationLabelTypes translationLabelType, bool preserveExistingIfNewNull = true)
        {
            // Description and Abbreviation never allow null to mean "keep", so a null source value
            // always counts for them. The other types follow the flag.
            return (translationLabelType == TranslationLabelTypes.Description || translationLabelType == TranslationLabelTypes.Abbreviation ? false : preserveExistingIfNewNull);
        }
    }

}
