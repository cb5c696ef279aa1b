/*
 * Represents one metadata instance whose type, state and domain are stored as ids and looked up
 * through injected services each time they are read. Its field values live in a
 * FieldValueCollection that is built for this instance and rebuilt when unloaded. Labels, names
 * and descriptions are read from that collection in a requested language, falling back to the
 * translation context's current language, with the application's default language id passed
 * alongside. Validation requires a metadata type id and, when a composite key is set, a length of
 * exactly 64 characters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// One catalogue entry of a metadata type, with its field values and its workflow state.
    /// </summary>
    [DebuggerDisplay("MetadataInstance Id={Id}")]
    public class MetadataInstance : TrackableElement<MetadataInstance>, IMetadataInstance
    {
        /// <summary>
        /// These services are kept for the on-read lookups and for rebuilding FieldValues; none of
        /// them is null-checked.
        /// </summary>
        private readonly ITranslationContext _translationContext;
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IStateService _stateService;
        private readonly IDomainService _domainService;

        /// <summary>
        /// All five services are stored before FieldValues is built, and the new collection is
        /// handed this instance through Initialize before the constructor returns. A null service
        /// is stored as is and causes a NullReferenceException only when a member that uses it
        /// runs.
        /// </summary>
        public MetadataInstance(ITranslationContext translationContext, IFieldService fieldService, IMetadataTypeService metadataTypeService,
            IStateService stateService, IDomainService domainService)
        {
            _translationContext = translationContext;
            _fieldService = fieldService;
            _metadataTypeService = metadataTypeService;
            _stateService = stateService;
            _domainService = domainService;
            FieldValues = new FieldValueCollection(fieldService);
            FieldValues.Initialize(this);
        }

        /// <summary>
        /// Drives MetadataType, WorkflowRelatedTypeId and FieldAssociableElement, and it must be
        /// set for Validate to pass.
        /// </summary>
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Not cached: every read calls _metadataTypeService.GetById, and a null MetadataTypeId
        /// yields null without a call.
        /// </summary>
        public MetadataType MetadataType => MetadataTypeId == null
            ? null
            : _metadataTypeService.GetById(MetadataTypeId.Value);

        /// <summary>
        /// Identifier given by the source tool.
        /// </summary>
        public string MetadataUid { get; set; }

        /// <summary>
        /// Validate accepts null here but rejects any length other than 64 characters.
        /// </summary>
        public string CompositeKey { get; set; }

        public long? StateId { get; set; }

        /// <summary>
        /// Follows the same pattern as MetadataType: a service lookup on each read, or null when
        /// StateId is null.
        /// </summary>
        public State State => StateId == null
            ? null
            : _stateService.GetById(StateId.Value);

        public long? EventTriggerId { get; set; }

        /// <summary>
        /// Workflows are attached to metadata types.
        /// </summary>
        public long? WorkflowRelatedTypeId => MetadataTypeId;

        /// <summary>
        /// The internal setter lets UnloadFieldValues swap in a new collection, while code outside
        /// this assembly can only read it.
        /// </summary>
        public FieldValueCollection FieldValues { get; internal set; }

        /// <summary>
        /// Returns MetadataType, so each read triggers the same type lookup and gives null without
        /// a type id.
        /// </summary>
        public FieldAssociableElement FieldAssociableElement => MetadataType;

        /// <summary>
        /// Update tracking is filled only when field values were added or modified.
        /// </summary>
        public override bool FillUpdateProperties => FieldValues.GetStatus() != FieldValueUpdateStatus.NoChangeDetected && FieldValues.GetList(FieldValuesFilterEnum.OnlyAddedAndModified).Any();

        /// <summary>
        /// Delegates to the field values and passes the inherited DeletionId along with the lookup.
        /// </summary>
        public long? GetDomainId()
        {
            return FieldValues.GetMetadataDomainId(DeletionId);
        }

        public Domain GetDomain()
        {
            var domainId = GetDomainId();
            // A null domain id short-circuits to null without calling the domain service.
            return domainId == null ? null : _domainService.GetById(domainId.Value);
        }

        public string GetMainLabel(long? languageId = null)
        {
            // Example: with languageId null and a translation language of 3, langId is 3, while an
            // explicit value such as 5 wins.
            long langId = languageId ?? _translationContext.GetTranslationLanguageId();
            // The default application language id is passed as a separate argument; unlike
            // GetName, this call also passes DeletionId.
            return FieldValues.GetMainLabelFieldValue(langId, _translationContext.GetDefaultApplicationLanguageId(), DeletionId);
        }

        public string GetName(long? languageId = null)
        {
            long langId = languageId ?? _translationContext.GetTranslationLanguageId();
            return FieldValues.GetNameFieldValue(langId, _translationContext.GetDefaultApplicationLanguageId());
        }

        public string GetDescription(Field field = null, ILanguage targetLanguage = null)
        {
            // Uses targetLanguage's Id when a language is given; a null targetLanguage falls back
            // to the translation context's language.
            long langId = targetLanguage?.Id ?? _translationContext.GetTranslationLanguageId();
            // The second argument is always null here, and a null field is passed through
            // unchanged.
            return FieldValues.GetDescriptionFieldValue(langId, null, _translationContext.GetDefaultApplicationLanguageId(), field);
        }

        /// <summary>
        /// Drops the loaded field values to free memory; the instance keeps an empty collection.
        /// </summary>
        public void UnloadFieldValues()
        {
            // A new collection replaces the old one instead of clearing it, so a caller still
            // holding the previous collection keeps its values. Initialize must run again so the
            // new collection is set up for this instance as in the constructor.
            FieldValues = new FieldValueCollection(_fieldService);
            FieldValues.Initialize(this);
        }

        /// <summary>
        /// This is an iterator method, so the null-factory exception is thrown on first
        /// enumeration, not on the call. Both checks run, so up to two errors are produced.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            if (!MetadataTypeId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "MetadataTypeId");
            }

            // Example: a 63-character key yields a BadPropertyFormat error, while a 64-character
            // key or null yields none.
            if (CompositeKey != null && CompositeKey.Length != 64)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BadPropertyFormat, "CompositeKey", "The composite key must be a 64 characters string");
            }
        }

        public bool IsValid()
        {
            // A fresh SimpleEntityModelErrorFactory is used on each call, and Any stops at the
            // first error found.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !Validate(factory).Any();
        }

        /// <summary>
        /// Creation is stamped only for new entities; the update user only when field values really
        /// changed.
        /// </summary>
        public override void ManageTrackingProperties(long? userId)
        {
            // New instances get only the creation user; the update user is left untouched on
            // creation.
            if (IsNew)
            {
                CreationUserId = userId;
            }
            else if (!IsDeleted && FillUpdateProperties)
            {
                // Reached only for saved instances that are not deleted and whose
                // FillUpdateProperties is true; deleted instances get no user stamp from this
                // method.
                UpdateUserId = userId;
            }
        }
    }
}
