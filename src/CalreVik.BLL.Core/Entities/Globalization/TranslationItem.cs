/*
 * A translation item points at exactly one target inside a TranslationGroup: an entity record by
 * numeric ElementId, or a UI element by string ElementStringKey. Each public constructor chains to
 * a private one that sets the group, description and updatable flag, then sets one target.
 * Validate yields errors lazily in a fixed order: missing group, invalid group, neither or both
 * targets, then a target that does not match the group kind. IsValid runs that sequence with a
 * simple error factory and checks whether it is empty.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    [DebuggerDisplay("TranslationItem Id={Id} Target={TargetElementInformation, nq}")]
    public class TranslationItem : IIdentifiable, IValidatable
    {
        #region Constructor

        /// <summary>
        /// This constructor leaves every property at its default, so Validate reports a missing
        /// TranslationGroup until one is set.
        /// </summary>
        public TranslationItem()
        {
        }

        public TranslationItem(TranslationGroup translationGroup, string elementStringKey, string description, bool userUpdatable)
            : this(translationGroup, description, userUpdatable)
        {
            ElementStringKey = elementStringKey;
        }

        public TranslationItem(TranslationGroup translationGroup, long targetedElementId, string description, bool userUpdatable)
            : this(translationGroup, description, userUpdatable)
        {
            ElementId = targetedElementId;
        }

        /// <summary>
        /// Shared setup for both public constructors. Each of them then fills exactly one of
        /// ElementId or ElementStringKey.
        /// </summary>
        private TranslationItem(TranslationGroup translationGroup, string description, bool userUpdatable)
        {
            TranslationGroup = translationGroup;
            InternalDescription = description;
            UserUpdatable = userUpdatable;
        }


        #endregion //Constructor

        #region Properties

        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "TranslationItem:" + Id.SafeToString();

        #endregion //Properties

        #region Columns

        public long? Id { get; set; }
        public long? ElementId { get; set; }
        public string ElementStringKey { get; set; }
        public string InternalDescription { get; set; }
        public bool UserUpdatable { get; set; }

        #endregion //Columns

        #region Business properties

        /// <summary>
        /// ElementId is tested first, so when both are set only the id is shown. For example,
        /// ElementId 5 with key "x" gives "ElementId : 5".
        /// </summary>
        public string TargetElementInformation
        {
            get
            {
                if (ElementId != null)
                {
                    return "ElementId : " + ElementId;
                }
                if (ElementStringKey != null)
                {
                    return "ElementStringKey : " + ElementStringKey;
                }

                return "Error : neither ElementId or ElementStringKey where filled";
            }
        }

        #endregion //Business properties

        #region Foreign key many/one

        public TranslationGroup TranslationGroup { get; set; }

        #endregion //Foreign key many/one

        #region Validations

        /// <summary>
        /// This is an iterator, so the null check on the factory runs only when enumeration starts,
        /// not when Validate is called.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            //TranslationGroup
            if (TranslationGroup == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredNotSet, nameof(TranslationGroup));
            }
            else
            {
                // An invalid group yields one Error and skips every target check below.
                if (!TranslationGroup.IsValid())
                {
                    yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Error, nameof(TranslationGroup));
                }
                else
                {
                    //ElementStringKey
                    if (ElementStringKey == null)
                    {
                        // With no key and no id, one error is yielded and enumeration stops, so
                        // the group-kind checks never run.
                        if (!ElementId.HasValue)
                        {
                            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Error, "None specific",
                                "You must specify either ElementId or ElementStringKey depending of the type of the translation");
                            yield break;
                        }
                    }

                    // Both targets set is also rejected with a single error before the group-kind
                    // checks.
                    if (ElementStringKey != null)
                    {
                        if (ElementId != null)
                        {
                            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Error, "None specific",
                                "You must specify either ElementId or ElementStringKey, but not the two fields");
                            yield break;
                        }
                    }

                    // A whitespace key such as "  " passes the null checks above but fails here
                    // for UI groups. The error code used is LenghtExceeded. A UI group with a
                    // non-blank key skips the entity branch.
                    if (TranslationGroup.IsUITranslation && string.IsNullOrWhiteSpace(ElementStringKey))
                    {
                        yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.LenghtExceeded, nameof(ElementStringKey));
                    }
                    else if (TranslationGroup.IsEntityTranslation)
                    {
                        // Entity groups need a numeric ElementId.
                        if (!ElementId.HasValue)
                        {
                            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.LenghtExceeded, nameof(ElementId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any() stops at the first yielded error, so later checks are not evaluated.
        /// </summary>
        public bool IsValid()
        {
            var tmptyEntityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(tmptyEntityModelErrorFactory).Any();
        }

        #endregion //Validations
    }
}
