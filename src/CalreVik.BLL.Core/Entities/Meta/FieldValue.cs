using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Contracts.Constants.Fields;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Valeur d'un champ d'une instance de métadonnée.
    /// </summary>
    /// <remarks>
    /// A field value is by definition ALWAYS linked to AN instance of ONE metadata
    /// </remarks>
    [DebuggerDisplay("FieldValue Id={Id}, Value={Value}, associated to {AssociatedObjectId}, IsNew={IsNew}, IsDeleted={IsDeleted}")]
    public class FieldValue : IFieldValue, IFieldValueAssociatedElement, IFieldValueValue, IIdentifiable, ILogicalDelete, IValidatable, ICreationTracking
    {
        /// <summary>
        /// True when language id has been updated, in order to be set to null in the FieldValueRepository after the save of a new row.
        /// </summary>
        public bool LanguageIdUpdated;

        /// <summary>
        /// The field service.
        /// </summary>
        private readonly IFieldService _fieldService;

        /// <summary>
        /// Resolved metadata instance service.
        /// </summary>
        private IMetadataInstanceService _metadataService;

        /// <summary>
        /// Resolved service for associations.
        /// </summary>
        /// <remarks>
        /// Does not use AssociationDefinition directly not to force the resolution of the AssociationDefinition navigation property.
        /// </remarks>
        private IAssociationInstanceService _associationService;

        /// <summary>
        /// The cached field corresponding to <see cref="FieldId"/>, when set.
        /// </summary>
        private Field _field;

        /// <summary>
        /// The metadata instance corresponding to the <see cref="MetadataId"/> when set.
        /// </summary>
        private MetadataInstance _metadataInstance;

        /// <summary>
        /// Valeur cache lorsque défini de l'identifiant du type de métadonnée auquel appartient le champ.
        /// </summary>
        /// <remarks>
        /// Utilisé pour détacher la valeur de champ de <see cref="MetadataInstance"/>.
        /// </remarks>
        private long? _metadataId;

        /// <summary>
        /// The metadata instance corresponding to the <see cref="AssociationId"/> when set.
        /// </summary>
        private AssociationInstance _associationInstance;

        /// <summary>
        /// Valeur cache lorsque défini de l'identifiant du type de métadonnée auquel appartient le champ.
        /// </summary>
        /// <remarks>
        /// Utilisé pour détacher la valeur de champ de <see cref="AssociationInstance"/>.
        /// </remarks>
        private long? _associationId;

        /// <summary>
        /// The specific data type converter exposed by the DataTypeConversionManager.
        /// </summary>
        private static readonly IDataTypeConversionManager DataTypeConversionManager;

        /// <summary>
        /// Initializes the <see cref="FieldValue"/> class.
        /// </summary>
        static FieldValue()
        {
            // One converter is shared by all instances, created once per process.
            DataTypeConversionManager = new DataTypeConversionManager();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldValue"/> class.
        /// </summary>
        /// <param name="fieldService">The field service.</param>
        public FieldValue(IFieldService fieldService)
        {
            // Not null-checked; the Field getter fails when FieldId is set, no Field was assigned
            // and no service was given.
            _fieldService = fieldService;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is new.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is new; otherwise, <c>false</c>.
        /// </value>
        public bool IsNew
        {
            get
            {
                return !Id.HasValue;
            }
        }

        /// <summary>
        /// Gets the printable identifier.
        /// </summary>
        /// <value>
        /// An identifier used to identify <see cref="IIdentifiable"/> elements in console outputs for sample.
        /// </value>
        public string PrintableIdentifier
        {
            get
            {
                return "FieldValue:" + Id.SafeToString("null");
            }
        }

        /// <summary>
        /// Identifiant du tuple de formulaire.
        /// </summary>
        public long? Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the schedule execution identifier.
        /// </summary>
        /// <value>
        /// The schedule execution identifier.
        /// </value>
        public long? ScheduleExecutionId
        {
            get;
            set;
        }

        /// <summary>
        /// Identifiant du champ.
        /// </summary>
        /// <seealso cref="Field"/>
        public long? FieldId
        {
            get;
            set;
        }

        /// <summary>
        /// Identifiant de la langue dans laquelle la valeur de champ a été saisie.
        /// </summary>
        public long? LanguageId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            // Only code in this assembly writes the raw value; GetValueAs interprets it through
            // the field's data type.
            get;
            internal set;
        }

        /// <summary>
        /// Gets the full text computed value when set, the value escaped by FTS otherwise.
        /// </summary>
        /// <value>
        /// A string. May be null in many cases.
        /// </value>
        /// <remarks>
        /// In the repository update of a field value, the fts value must always be set before the search value.
        /// </remarks>
        public string FullTextComputedValue
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has been indexed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is indexed; otherwise, <c>false</c>.
        /// </value>
        public bool IsIndexed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the time of the creation.
        /// </summary>
        /// <value>
        /// The time of the last element created creation.
        /// </value>
        public DateTime? CreationTime
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the identifier of the user who created this instance.
        /// </summary>
        /// <value>
        /// The identifier of the user who created this instance.
        /// </value>
        public long? CreationUserId
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the deletion time.
        /// </summary>
        /// <value>
        /// The deletion time of the element.
        /// </value>
        public DateTime? DeleteTime
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the user delete id.
        /// </summary>
        /// <value>
        /// The identifier of the user who deleted this instance.
        /// </value>
        public long? DeleteUserId
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the deletion id. This id is used to identify the impacted entities by a common operation.
        /// This id is used for example when a mail is deleted, all thread and the relation with fields are deleted in the same time, and can be restored.
        /// For instance, the whole deletion is identified using this id.
        /// </summary>
        /// <value>
        /// The deletion identifier.
        /// </value>
        public long? DeletionId
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has been restored.
        /// </summary>
        /// <value>
        ///   <c>true</c> if <see langword="this"/> instance has been undeleted as part of business logic; otherwise, <c>false</c>.
        /// </value>
        public bool Restored
        {
            // Set only by Undelete when the value really was deleted.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is an update for technical purpose only.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is technical update; otherwise, <c>false</c>.
        /// </value>
        public bool TechnicalUpdate
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the field of the field value when defined. <see langword="null" /> if not defined.
        /// </summary>
        /// <value>
        ///   <see langword="lazy" />.
        /// </value>
        public Field Field
        {
            get
            {
                if (!FieldId.HasValue)
                {
                    return null;
                }

                // Unlike Field's lookups, the fetched field is cached, so a later FieldId change
                // keeps returning the old field until Field is set.
                if (_field == null)
                {
                    _field = _fieldService.GetById(FieldId.Value);
                }

                return _field;
            }
            set
            {
                _field = value;
            }
        }

        /// <summary>
        /// Gets or sets the id of the Metadata to which the current element is linked.
        /// </summary>
        public long? MetadataId
        {
            get
            {
                // A loaded instance wins over the stored id, so the instance's current Id is
                // reported.
                return _metadataInstance?.Id ?? _metadataId;
            }

            set
            {
                // Setting the id drops the loaded instance so the two never disagree.
                _metadataId = value;
                _metadataInstance = null;
            }
        }

        /// <summary>
        /// Gets the Metadata instance to which the current element is linked.
        /// </summary>
        public MetadataInstance Metadata
        {
            get
            {
                if (_metadataInstance != null)
                {
                    return _metadataInstance;
                }

                // the metadata is not lazloaded and the metadataservice tries to resolveby defailt
                // option : we create our own ubject
                if (MetadataId != null)
                {
                    if (_metadataService == null)
                    {
                        // Resolved from the global container on first use because the constructor
                        // only receives the field service.
                        _metadataService = DependencyLocator.Container.Resolve<IMetadataInstanceService>();
                    }

                    // The fetched instance is not cached, so each read queries the service again.
                    return _metadataService.GetById(MetadataId.Value);
                }

                return null;
            }
            private set
            {
                _metadataInstance = value;
                // Assigning null clears both the instance and the id.
                _metadataId = value?.Id;
            }
        }

        /// <summary>
        /// Gets or sets the id of the Association to which the current element is linked.
        /// </summary>
        public long? AssociationId
        {
            get
            {
                return _associationInstance?.Id ?? _associationId;
            }

            set
            {
                _associationId = value;
                // Same rule as MetadataId: the id replaces any loaded association.
                _associationInstance = null;
            }
        }

        /// <summary>
        /// Gets the Metadata instance to which the current element is linked.
        /// </summary>
        public AssociationInstance Association
        {
            get
            {
                if (_associationInstance != null)
                {
                    return _associationInstance;
                }

                // the associationis not lazloaded and the associationService tries to resolveby defailt
                // option : we create our own ubject
                if (AssociationId != null)
                {
                    if (_associationService == null)
                    {
                        // Resolved lazily from the global container, once per instance.
                        _associationService = DependencyLocator.Container.Resolve<IAssociationInstanceService>();
                    }

                    // Not cached; every read without a loaded association queries the service.
                    return _associationService.GetById(AssociationId.Value);
                }

                return null;
            }
            private set
            {
                _associationInstance = value;
                _associationId = value?.Id;
            }
        }

        /// <summary>
        /// Gets or sets the object associated to the current <see cref="FieldValue" /> when defined.<br />
        /// </summary>
        /// <value>
        /// The one-way associated object.
        /// </value>
        public IWithFieldValues AssociatedObject
        {
            get
            {
                // Metadata is tried first, so when both ids are set the association is never
                // returned.
                return (IWithFieldValues)Metadata ?? Association;
            }
            set
            {
                // the set is usefull to ease export that uses full object graph
                if (value is MetadataInstance metadata)
                {
                    // Other types, including null, are ignored and leave the current owner
                    // unchanged.
                    Metadata = metadata;
                    return;
                }

                if (value is AssociationInstance association)
                {
                    Association = association;
                }
            }
        }

        /// <summary>
        /// Gets an identifier that can be one of two fields: <see cref="MetadataId"/> and <see cref="AssociationId"/>.
        /// </summary>
        public long? AssociatedObjectId
        {
            get
            {
                // The id properties already return the instances' ids, so the last two fallbacks
                // only add service lookups, which return null ids here anyway.
                return MetadataId ?? AssociationId ?? Metadata?.Id ?? Association?.Id;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [delete at next save].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [delete at next save]; otherwise, <c>false</c>.
        /// </value>
        public bool DeleteAtNextSave { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleted
        {
            get
            {
                return DeleteTime != null;
            }
        }

        /// <summary>
        /// Manages the tracking properties for copy.
        /// Updates the CreationTime and CreationUserId whatever the undelete status is.
        /// If the origin instance is currently deleted, sets DeleteTime and DeleteUserId with creation values.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        public void ManageTrackingPropertiesForCopy(long? userId)
        {
            DateTime now = DateTime.UtcNow;
            CreationTime = now;
            CreationUserId = userId;

            // A copy of a deleted value stays deleted but is dated and attributed to the copier.
            if (DeleteTime != null)
            {
                DeleteTime = now;
                DeleteUserId = userId;
            }
        }

        /// <summary>
        /// Markup a field for deletion when allowed
        /// </summary>
        /// <returns></returns>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // A second mark is a no-op and keeps the first deletion id.
            if (DeleteAtNextSave)
            {
                return;
            }

            // A persisted deletion cannot be marked again; use Undelete first.
            if (IsDeleted)
            {
                throw new InvalidOperationException("FieldValue with Id " + Id + " : unable to delete an entity already deleted");
            }

            if (IsNew)
            {
                throw new InvalidOperationException("FieldValue : unable to delete an entity with PK = null");
            }

            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            // Unlike Field and FieldCategory, a deletion id is accepted so related deletions can
            // be restored together.
            DeletionId = deletionId;
            DeleteAtNextSave = true;
        }

        /// <summary>
        /// Simulates an update on the information of a deleted field value.
        /// </summary>
        /// <remarks>
        /// Do not use if not specialized situations.<br />
        /// The updated timestamp is already set to the right value so the saver can persite the tuple independantly of the modification values.
        /// </remarks>
        public void UpdateForTechnicalConstraint()
        {
            // Detaches the value from its grouped deletion while leaving it deleted.
            DeletionId = null;
            TechnicalUpdate = true;
        }

        /// <summary>
        /// Cancels the logical delete of the tuple.
        /// </summary>
        /// <remarks>
        /// Ne fonctionne pas avec l'enregistrement d'un champ d'un domaine auquel le domaine du champ ne s'applique plus.
        /// </remarks>
        public void Undelete()
        {
            // Undeleting a value that is not deleted does nothing and leaves Restored false.
            if (IsDeleted)
            {
                Restored = true;
                DeleteTime = null;
                DeleteUserId = null;
                DeletionId = null;
            }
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
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            // Either a metadata or an association owner satisfies this.
            if (AssociatedObjectId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "AssociatedObjectId", "Associated object must be set, and must be a metadata or an association.");
            }

            if (FieldId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Undefined, "FieldId", "A field must be specified");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        /// <exception cref="EntityModelInvalidException"></exception>
        public bool IsValid()
        {
            var modelErrorFactory = new SimpleEntityModelErrorFactory();
            var modelErrors = Validate(modelErrorFactory);
            return !modelErrors.Any();
        }

        /// <summary>
        /// Gets the value as <typeparamref name="TOut"/>.
        /// </summary>
        /// <typeparam name="TOut">The type of the out.</typeparam>
        /// <param name="allowNullValues">if set to <see langword="true" />, allows the cast into the specified type of null values.</param>
        /// <returns>Nullable specified struct value converted when possible.</returns>
        /// <exception cref="TechnicalException"></exception>
        /// <seealso cref="IDataTypeConversionManager" />
        public TOut? GetValueAs<TOut>(bool allowNullValues = true) where TOut : struct
        {
            try
            {
                // Throws when Field or its DataType is missing; that failure is then wrapped
                // below.
                return DataTypeConversionManager.GetValueAs<TOut>(Field.DataType, Value, allowNullValues, true);
            }
            catch (Exception e)
            {
                // This message reads Field.Id again, so a missing field makes this line throw a
                // null reference instead of the wrapped error.
                throw new TechnicalException(TechnicalExceptionCodesEnum.UnknownError, "Unable to convert field " + Field.Id + " with value \"" + Value + "\" to type " + (typeof(TOut).Name), e);
            }
        }

        /// <summary>
        /// Creates a new FieldValue with the same content copied from this instance.
        /// </summary>
        /// <returns>
        /// A shallow copy of this <see langword="this" /> instance.
        /// </returns>
        public FieldValue ShallowCopy()
        {
            // Shares the loaded Field, owner instances and resolved services with the original; id
            // and deletion state are copied too.
            return (FieldValue)this.MemberwiseClone();
        }
    }
}
