/*
 * Models a translation group record with an optional database id, a key, an internal description,
 * an updatable flag and a TranslationType that marks it as a UI or entity translation. Validate
 * yields one error for each failed rule, and IsValid runs it with a throwaway factory to give a
 * yes or no answer.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    /// <summary>
    /// Groups translation items under one key. Its TranslationType decides whether items are
    /// matched by a string key (UI) or by an element id (Entity).
    /// </summary>
    [DebuggerDisplay("TranslationGroup Id={Id}")]
    public class TranslationGroup : IIdentifiable, IValidatable
    {
        #region Constructor

        public TranslationGroup()
        {
        }

        /// <summary>
        /// Stores the four values as given without checking them, so a null type or blank key only
        /// shows up through Validate or IsValid.
        /// </summary>
        public TranslationGroup(string translationGroupKey, TranslationType translationType, string description, bool userUpdatable)
        {
            TranslationGroupKey = translationGroupKey;
            TranslationType = translationType;
            InternalDescription = description;
            UserUpdatable = userUpdatable;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// A group counts as new only while Id is null, so any assigned Id, even zero, makes it not
        /// new.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "TranslationGroup:" + Id.SafeToString();

        #endregion //Properties

        #region Columns

        public long? Id { get; set; }
        public string TranslationGroupKey { get; set; }
        public string InternalDescription { get; set; }
        public bool UserUpdatable { get; set; }

        #endregion //Columns

        #region Foreign key many/one

        public TranslationType TranslationType { get; set; }

        #endregion //Foreign key many/one

        #region Business properties

        /// <summary>
        /// Both are false when TranslationType is null.
        /// </summary>
        public bool IsUITranslation => TranslationType?.TypeEnum == TranslationTypeEnum.KeyedElements;
        /// <summary>
        /// The two checks compare against different TypeEnum values, so at most one of them is
        /// true.
        /// </summary>
        public bool IsEntityTranslation => TranslationType?.TypeEnum == TranslationTypeEnum.Entities;


        #endregion //Business properties

        #region Validations

        /// <summary>
        /// Requires a TranslationType and a key that is not blank. A blank key is reported with the
        /// LenghtExceeded code.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Validate is an iterator, so this check and its exception run only when the result is
            // first enumerated, not when Validate is called.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            if (TranslationType == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredNotSet, nameof(TranslationType));
            }

            // Null, empty and whitespace-only keys such as "  " all fail here.
            if (string.IsNullOrWhiteSpace(TranslationGroupKey))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.LenghtExceeded, nameof(TranslationGroupKey));
            }
        }

        public bool IsValid()
        {
            var tmptyEntityModelErrorFactory = new SimpleEntityModelErrorFactory();
            // Any stops at the first yielded error, so a group with no type is reported invalid
            // before its key is checked.
            return !Validate(tmptyEntityModelErrorFactory).Any();
        }

        #endregion //Validations
    }
}
