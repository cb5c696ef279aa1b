using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Fields;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// DÃ©finition d'un champ de formulaire (une colonne des formulaires associÃ©s Ã  un domaine gÃ©rÃ©).
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public class Field : TrackableElement<Field>, IValidatable, ITranslatableEntity, IIdentifiable, IField, IHaveDisplayOrder, IWithInternalFields
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Le service des types de donnÃ©es.
        /// </summary>
        private readonly IDataTypeService _dataTypeService;

        /// <summary>
        /// Le service des unitÃ©s.
        /// </summary>
        private readonly IWeightService _weightService;

        /// <summary>
        /// Le service des catÃ©gories de champ
        /// </summary>
        private readonly IFieldCategoryService _fieldCategoryService;

        /// <summary>
        /// Fournisseur de traduction.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        /// <summary>
        /// Cache de test des champs du domaine.
        /// </summary>
        private bool? _isDomainField;

        /// <summary>
        /// Le type de donnÃ©es du champ.
        /// </summary>
        private DataType _dataType;

        /// <summary>
        /// The unit of measure of the field when set.
        /// </summary>
        private Weight _weight;

        /// <summary>
        /// The category of the field when set.
        /// </summary>
        private FieldCategory _fieldCategory;

        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        /// <param name="dataTypeService">The data type service.</param>
        /// <param name="weightService">The weight service.</param>
        /// <param name="fieldCategoryService">The field category service.</param>
        /// <param name="entityTranslationProvider">The entity translation provider.</param>
        /// <exception cref="System.ArgumentNullException">entityTranslationProvider</exception>
        public Field(IDataTypeService dataTypeService, IWeightService weightService,
                     IFieldCategoryService fieldCategoryService, IEntityTranslationProvider entityTranslationProvider)
        {
            // The translation provider and data type service are required and throw when null; the
            // weight and category services are kept as given and may be null, so Weight and
            // FieldCategory only work when those services were supplied or the values were set
            // directly.
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException("entityTranslationProvider");
            _dataTypeService = dataTypeService ?? throw new ArgumentNullException("dataTypeService");
            // A null weight service is accepted here, and the Weight getter then fails with a null
            // reference when WeightingId is set and no Weight was assigned.
            _weightService = weightService;
            _fieldCategoryService = fieldCategoryService;
        }

        /// <summary>
        /// Nom interne du champ.
        /// </summary>
        /// <remarks>
        /// Internal Identifiants are unique in relation to the metadata to which the field is linked.
        /// </remarks>
        public string InternalName
        {
            // The setter is private so the name can only change through SetInternalFields, which
            // trims and caps it at 500 characters.
            get;
            private set;
        }

        /// <summary>
        /// LibellÃ© Ã  prÃ©senter pour la manipulation du champ.
        /// </summary>
        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Description interne du champ.
        /// </summary>
        public string InternalDescription
        {
            // Only SetInternalFields writes this, capped at 1000 characters after trimming.
            get;
            private set;
        }

        /// <summary>
        /// MÃ©tadonnÃ©e auquel le champ appartient.
        /// Optionnel en fonction du contexte.
        /// </summary>
        /// <value>
        /// The metadata identifier.
        /// </value>
        /// <seealso cref="AssociationDefinitionId"/>
        public long? MetadataTypeId
        {
            // Validate requires at least one of MetadataTypeId and AssociationDefinitionId to be
            // set.
            get;
            set;
        }

        /// <summary>
        /// DÃ©finition d'association auquel le champ appartient.
        /// Optionnel en fonction du contexte.
        /// </summary>
        /// <value>
        /// The metadata identifier.
        /// </value>
        /// <seealso cref="MetadataTypeId"/>
        public long? AssociationDefinitionId
        {
            // When both this and MetadataTypeId are set, AsFieldAssociable gives this one
            // priority.
            get;
            set;
        }

        /// <summary>
        /// Unité de mesure pour le champ.
        /// </summary>
        public long? WeightingId { get; set; }

        /// <summary>
        /// Position d'affichage.
        /// </summary>
        public int? DisplayOrder
        {
            get;
            set;
        }

        /// <summary>
        /// Colonne du type de donnÃ©es.
        /// </summary>
        public long? DataTypeId
        {
            // Setting this does not clear a DataType assigned earlier, so an assigned DataType
            // wins over a changed id until it is replaced.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the field category identifier.
        /// </summary>
        /// <value>
        /// The field category identifier.
        /// </value>
        public long? FieldCategoryId
        {
            // Validate rejects both null and zero here, with different error kinds.
            get;
            set;
        }

        /// <summary>
        /// Indique si le champ est utilisable en tant que valeur initiale sur une instance de mÃ©tadonnÃ©e.
        /// cf. <see cref="InitialValue"/>.
        /// </summary>
        public bool EnableInitialValueUsage
        {
            get;
            set;
        }

        /// <summary>
        /// Indique si la valeur du champ est traduit,<br />
        /// valeurs typiques:
        ///   - 0  : la valeur du champ est unique pour tous les formulaires,<br />
        ///   - 1 : la valeur du champ peut Ãªtre diffÃ©rente pour chaque formulaire.<br />
        /// </summary>
        public bool IsTranslated
        {
            get;
            set;
        }

        /// <summary>
        /// Indique si les mises Ã  jour du champ par les utilisateurs (front office) ne sont pas possibles.
        /// </summary>
        public bool InsertOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Indique si le champ est Ã©ditable par l'utilisateur via l'interface web.
        /// </summary>
        public bool IsEditable { get; set; }

        /// <summary>
        /// Indique si le champ est obligatoire pour toute instance des mÃ©tadonnÃ©es auquel il appartient.
        /// Cette propriÃ©tÃ© est prise en compte seulement lorsque le champ est accessible dans le contexte en cours.
        /// </summary>
        public bool IsMandatory
        {
            get;
            set;
        }

        /// <summary>
        /// Valeur initiale du champ pour instance des mÃ©tadonnÃ©es auquel il appartient.
        /// </summary>
        public string InitialValue
        {
            get;
            set;
        }

        /// <summary>
        /// Indique si la valeur initiale est rafaichie Ã  chaque sauvegarde du formulaire.
        /// </summary>
        public bool RefreshInitialValueOnUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this field is part of the composite primary key of the application.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is part of the composite key; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// La clé primaire composite d'un formulaire est composée de l'ensemble des champ possédant <code>IsPartOfCompositeKey = true</code> pour ce dernier.
        /// </remarks>
        public bool IsPartOfCompositeKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this field requires an extended edition.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance requires an extended edition; otherwise, <c>false</c>.
        /// </value>
        public bool RequireExtendedEdition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is visible]; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display in list].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [display in list]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayInList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is main label].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is main label]; otherwise, <c>false</c>.
        /// </value>
        public bool IsMainLabel
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [user deletable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user deletable]; otherwise, <c>false</c>.
        /// </value>
        public bool UserDeletable
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the reference field.
        /// </summary>
        /// <value>
        /// Uniquement utilisé en interne.
        /// </value>
        public string ReferenceField
        {
            get; set;
        }

        /// <summary>
        /// Gets a value indicating whether [display in association].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [display in association]; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayInAssociation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [query results should be sorted by this field in portal or public sides].
        /// </summary>
        /// <value>
        ///   <c>true</c> if should be applied on query results; otherwise, <c>false</c>.
        /// </value>
        public bool UsedToOrderInPortal { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether [apply automatic complete field].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [apply automatic complete field]; otherwise, <c>false</c>.
        /// </value>
        public bool ApplyAutoComplete
        {
            get;
            set;
        }

        /// <summary>
        /// Type de donnÃ©es du champ.
        /// </summary>
        public DataType DataType
        {
            get
            {
                // Without an id the getter returns null even when a DataType was assigned, so
                // assigning a DataType alone is not enough.
                if (!DataTypeId.HasValue)
                {
                    return null;
                }

                // The fetched value is not cached, so every read without an assigned DataType
                // calls the service again.
                return _dataType ?? _dataTypeService.GetById(DataTypeId.Value);
            }
            set
            {
                _dataType = value;
            }
        }

        /// <summary>
        /// Type Unity of measure of the field.
        /// </summary>
        public Weight Weight
        {
            get
            {
                // As with DataType, an assigned Weight is hidden while WeightingId is null.
                if (!WeightingId.HasValue)
                {
                    return null;
                }

                // Not cached: each read without an assigned Weight queries the weight service.
                return _weight ?? _weightService.GetById(WeightingId.Value);
            }
            set
            {
                _weight = value;
            }
        }

        /// <summary>
        /// Gets the field category.
        /// </summary>
        /// <value>
        /// The field category.
        /// </value>
        public FieldCategory FieldCategory
        {
            get
            {
                if (!FieldCategoryId.HasValue)
                {
                    return null;
                }

                // Passes true as a second argument to the category service; the result is not
                // cached, so each read queries again.
                return _fieldCategory ?? _fieldCategoryService.GetById(FieldCategoryId.Value, true);
            }
            set
            {
                _fieldCategory = value;
            }
        }

        /// <summary>
        /// Markup a field for deletion when allowed
        /// </summary>
        /// <returns></returns>
        public override void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // Fields cannot take part in grouped deletions, so any deletion id is refused before
            // other checks.
            if (deletionId != null)
            {
                throw new NotImplementedException("The Field entity does not support deletions");
            }

            // Marking twice is a no-op, checked before the deletable flag so a second call never
            // throws.
            if (DeleteAtNextSave)
            {
                return;
            }

            // Order matters: a non-deletable field throws even when already deleted or new.
            if (!UserDeletable)
            {
                throw new InvalidOperationException("Field with Id " + Id + " : unable to delete an entity non-deletable");
            }

            if (IsDeleted)
            {
                throw new InvalidOperationException("Field with Id " + Id + " : unable to delete an entity already deleted");
            }

            // A field without an id has no stored row to soft-delete.
            if (IsNew)
            {
                throw new InvalidOperationException("Field : unable to delete an entity with PK = null");
            }

            // Soft deletion only records time and user; the row is removed or flagged at the next
            // save.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }

        /// <summary>
        /// Indique s'il s'agit de l'identifiant du champ domaine (nom interne = DomainId)
        /// </summary>
        public bool IsDomainIdField
        {
            // The result is cached on first read, so a later change of InternalName is not
            // reflected.
            get
            {
                if (!_isDomainField.HasValue)
                {
                    // Comparison is ordinal and case-sensitive.
                    _isDomainField = InternalName == "DomainId";
                }

                return _isDomainField.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        /// <exception cref="EntityModelInvalidException"></exception>
        public virtual bool IsValid()
        {
            // Any error makes the field invalid; the enumeration stops at the first error.
            var modelErrorFactory = new SimpleEntityModelErrorFactory();
            var modelErrors = Validate(modelErrorFactory);
            return !modelErrors.Any();
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
        /// <returns>
        /// Any <see cref="EntityModelError" />
        /// </returns>
        /// <exception cref="EntityModelInvalidException"></exception>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Because Validate is an iterator, this check only runs when the result is first
            // enumerated, not at the call.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            if (string.IsNullOrWhiteSpace(InternalName))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Empty, "InternalName");
            }

            // A field belongs to either a metadata type or an association definition; having
            // neither is one combined error.
            if (!MetadataTypeId.HasValue && !AssociationDefinitionId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "None specific", "A field must be related to a metadatatype or associationtype");
            }

            if (!DataTypeId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "DataTypeId");
            }

            if (!FieldCategoryId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "FieldCategoryId");
            }

            // A null id already produced an Undefined error above, so this only fires for an
            // explicit zero.
            if (FieldCategoryId == 0)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.UnknownItem, "FieldCategoryId");
            }
        }

        /// <summary>
        /// Gets the translation key identifier prefix used to get a translation.
        /// </summary>
        /// <value>
        /// The translation key.
        /// </value>
        public string TranslationGroupKey { get { return "Entities.Fields"; } }

        /// <summary>
        /// Gets the translated label of this entity for the specified <paramref name="language"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> with tags. The tags are delimited by braces {}.
        /// </returns>
        public virtual string GetLabel(ILanguage language = null)
        {
            // Translation failures are logged and swallowed so a label lookup never breaks
            // display; callers get a fixed error text instead of an exception.
            try
            {
                return _entityTranslationProvider.GetLabel(this, InternalName, language);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        /// <summary>
        /// Gets the translated (short) description of this entity.
        /// </summary>
        /// <returns>A <see cref="string" /> with tags. The tags are delimited by braces {}.</returns>
        public virtual string GetDescription(ILanguage language = null)
        {
            try
            {
                // The short description is looked up with an empty default rather than the
                // internal name.
                return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty, language);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        /// <summary>
        /// Determines whether [is data type translatable].
        /// </summary>
        /// <returns></returns>
        public bool IsDataTypeTranslatable()
        {
            // Throws when DataTypeId is null, since DataType is then null.
            return DataTypeKeys.IsTranslatable(DataType.InternalName);
        }

        /// <summary>
        /// Does this field is translatable
        /// </summary>
        /// <returns></returns>
        public bool IsTranslatable() {
            // Both the per-field flag and the data type must allow translation; IsTranslated alone
            // is not enough.
            return IsTranslated && IsDataTypeTranslatable();
        }

        /// <summary>
        /// Sets InternalName and internal description of this field. 
        /// Note that you cannot change InternalName later.
        /// </summary>
        /// <param name="internalName">The new name of the field.</param>
        /// <param name="internalDescription">The new description of the field.</param>
        /// <exception cref="System.ArgumentNullException">internalName</exception>
        public void SetInternalFields(string internalName, string internalDescription = null)
        {
            // Empty or whitespace-only names are refused, matching the non-empty rule in Validate.
            if (string.IsNullOrWhiteSpace(internalName))
            {
                throw new ArgumentNullException("internalName");
            }

            // Renaming a stored field is only logged, not prevented; the new name is still
            // applied.
            if (!IsNew && InternalName != null)
            {
                Logger.Warn("Attempt to update InternalName or Description of already existing entity " + PrintableIdentifier);
            }

            // Example: a 600-character name is trimmed and kept to its first 500 characters.
            // IsDomainIdField keeps any value cached before this call.
            InternalName = internalName.SafeTrim().SafeSubstring(500); // to comply with model limitations on DB

            // null is meaningfull in a change of description case
            if (internalDescription != null)
            {
                InternalDescription = internalDescription.SafeTrim().SafeSubstring(1000); // to comply with model limitations on DB
            }
        }

        /// <summary>
        /// Gets the associable part of this element.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public Abstractions.FieldAssociableElement AsFieldAssociable()
        {
            // Association definition is checked first, so a field carrying both ids is treated as
            // an association field.
            if (AssociationDefinitionId != null)
            {
                return new Abstractions.FieldAssociableElement(AssociationDefinitionId, FieldAssociableElementTypes.AssociationDefinition, string.Empty);
            }

            if (MetadataTypeId != null)
            {
                return new Abstractions.FieldAssociableElement(MetadataTypeId, FieldAssociableElementTypes.MetadataType, string.Empty);
            }

            // Reached only when neither owner id is set, which Validate reports as invalid.
            throw new Exception("Unknown related element type for field " + PrintableIdentifier);
        }

        /// <summary>
        /// Check the type of the field is compliant with import mechanismes
        /// for instance file format import, file or reference fields are not compliant
        /// </summary>
        /// <returns></returns>
        public bool CanBeImported()
        {
            // Throws when DataTypeId is null, since DataType is then null.
            var dataTypeInternalName = DataType.InternalName;

            // Attachments and reference fields hold no plain value that a file import can fill.
            if (dataTypeInternalName == "FileAttachment" ||
                dataTypeInternalName == "ReferenceField")
                return false;

            return true;
        }

        /// <summary>
        /// Cancels the logical delete of the current instance.
        /// </summary>
        /// <remarks>
        /// Disables the undelete service for fields.
        /// </remarks>
        /// <exception cref="NotImplementedException">Cannot undelete field deleted</exception>
        public override void Undelete(long? actingUserId)
        {
            // Field deletion is one-way at the entity level.
            throw new NotImplementedException("Cannot undelete field deleted");
        }
    }
}
