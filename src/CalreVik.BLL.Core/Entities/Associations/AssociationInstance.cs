using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;


namespace CalreVik.BLL.Core.Entities.Associations
{
	/// <summary>
	/// Concrete link between metadata instances, built from a definition, with field values and a
	/// workflow state.
	/// </summary>
	[DebuggerDisplay("AssociationInstance Id={Id}")]
	public class AssociationInstance : TrackableElement<AssociationInstance>, IValidatable, ILogicalDelete, IWithFieldValues, IIdentifiable, IWorkflowApplicable, IAssociation
	{
		private readonly ITranslationContext _translationContext;
		private readonly IAssociationDefinitionService _associationDefinitionService;
		private readonly IStateService _stateService;

		private MetadataInstance _metadataFrom;
		private MetadataInstance _metadataTo;

		/// <summary>
		/// Extracts the metadata having a "Parent" or "Source" link type from the associated elements
		/// </summary>
		public MetadataInstance MetadataFrom
		{
			get
			{
				// Cached on first read, so later changes to InstanceElements are not seen. First
				// throws when no element is on the parent or source side.
				_metadataFrom ??= InstanceElements.First(ae => ae.ElementDefinition.IsParentOrSource).Metadata;
				return _metadataFrom;
			}
		}

		/// <summary>
		/// Extracts the metadata having a "Child" or "Target" link type from the associated elements
		/// </summary>
		public MetadataInstance MetadataTo
		{
			get
			{
				// Cached the same way, taking the first element that is not on the parent or
				// source side; throws when there is none.
				_metadataTo ??= InstanceElements.First(ae => !ae.ElementDefinition.IsParentOrSource).Metadata;
				return _metadataTo;
			}
		}

		public AssociationInstance(ITranslationContext translationContext, IAssociationDefinitionService associationDefinitionService, IFieldService fieldService, IStateService stateService)
		{
			_translationContext = translationContext;
			_associationDefinitionService = associationDefinitionService;
			_stateService = stateService;
			InstanceElements = [];
			// The collection is initialised with this instance, so it relies on the object being
			// under construction at this point.
			FieldValues = new FieldValueCollection(fieldService);
            FieldValues.Initialize(this);
		}

		/// <summary>
		/// Update tracking is filled only when a change is detected and at least one field value
		/// was added or modified.
		/// </summary>
		public override bool FillUpdateProperties => FieldValues.GetStatus() != FieldValueUpdateStatus.NoChangeDetected && FieldValues.GetList(FieldValuesFilterEnum.OnlyAddedAndModified).Any();
		public long? AssociationDefinitionId { get; set; }

		/// <summary>
		/// Workflows are keyed by the definition id, so all instances of one definition share a
		/// workflow.
		/// </summary>
		public long? WorkflowRelatedTypeId => AssociationDefinitionId;

		public AssociationDefinition AssociationDefinition => AssociationDefinitionId == null
			? null
			: _associationDefinitionService.GetById(AssociationDefinitionId.Value, false);


		public long? StateId { get; set; }
		public State State => StateId == null
			? null
			: _stateService.GetById(StateId.Value, false);

		public long? EventTriggerId { get; set; }

		public List<AssociationInstanceElement> InstanceElements { get; internal set; }
		public string CompositeKey { get; set; }
		public string ElementsSignature { get; set; }

		public bool HasBeenUpdated => UpdateTime.HasValue;

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
		{
			if (modelAnomalyFactory == null)
			{
				throw new NullReferenceException("modelAnomalyFactory");
			}
			if (!AssociationDefinitionId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "AssociationDefinitionId");
			}
			if (InstanceElements.Any())
			{
				if (InstanceElements.Count < 2)
					yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BadEntityComposition, "InstanceElements", "Association must have at least two elements associated.");
				if (AssociationDefinitionId.HasValue && !VerifyElements(InstanceElements))
					yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BadEntityComposition, "InstanceElements", "One or more of the elements does not match with the association or its definition.");
			}
			// A null key is allowed and only logged. A non-null key must be exactly 64 characters
			// long.
			if (CompositeKey == null)
			{
				Logger.Debug("Saving " + PrintableIdentifier + " with CompositeKey = null");
			}
			if (CompositeKey != null && CompositeKey.Length != 64)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BadPropertyFormat, "CompositeKey", "The composite key must be a 64 characters string");
			}
		}

        public bool IsValid()
		{
			IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
			return !Validate(factory).Any();
		}

		/// <summary>
		/// Checks the whole batch first, then appends the elements in termination display order.
		/// </summary>
		public void AddElements(IEnumerable<AssociationInstanceElement> list)
		{
			var aelemList = list.ToList();
			if (!VerifyElements(aelemList))
				throw new InvalidOperationException("One or more of the elements is intended for a different LinkType than the current association's LinkType.");
			InstanceElements.AddRange(aelemList.OrderBy(ad => ad.ElementDefinition.AssociationLinkTermination?.DisplayOrder));
		}

		/// <summary>
		/// Each element must reference one of the definition's element ids. This throws if
		/// AssociationDefinition resolves to null.
		/// </summary>
		private bool VerifyElements(IEnumerable<AssociationInstanceElement> list)
			=> list.All(ae => AssociationDefinition.ElementDefinitions.Any(aed => ae.AssociationElementDefinitionId == aed.Id));

		public FieldValueCollection FieldValues { get; internal set; }
		public FieldAssociableElement FieldAssociableElement => (FieldAssociableElement)AssociationDefinition;

		/// <summary>
		/// Uses the context language when none is given, and passes the application default
		/// language to the field collection.
		/// </summary>
		public string GetMainLabel(long? languageId = null)
		{
			long langId = languageId ?? _translationContext.GetTranslationLanguageId();
			return FieldValues.GetMainLabelFieldValue(langId, _translationContext.GetDefaultApplicationLanguageId());
		}


		/// <summary>
		/// function returns the metadata with "Parent" link type
		/// </summary>
		/// <returns>
		/// null if no metadata has a "Parent" link type
		/// </returns>
		public MetadataInstance TryToGetParent() => InstanceElements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTermination.InternalName == "Parent")?.Metadata;
		/// <summary>
		/// function returns the metadata with "Child" link type
		/// </summary>
		/// <returns>
		/// null if no metadata has a "Child" link type
		/// </returns>
		public MetadataInstance TryToGetChild() => InstanceElements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTermination.InternalName == "Child")?.Metadata;
		/// <summary>
		/// function returns the metadata id with "Parent" link type
		/// </summary>
		/// <returns>
		/// null if no metadata id has a "Parent" link type
		/// </returns>
		public long? TryToGetParentId() => InstanceElements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTermination.InternalName == "Parent")?.MetadataId;
		/// <summary>
		/// function returns the metadata id with "Child" link type
		/// </summary>
		/// <returns>
		/// null if no metadata id has a "Child" link type
		/// </returns>
		public long? TryToGetChildId() => InstanceElements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTermination.InternalName == "Child")?.MetadataId;
		/// <summary>
		/// function returns the metadata type id of the element with "Parent" link type
		/// </summary>
		/// <returns>
		/// null if no metadata has a "Parent" link type
		/// </returns>
		public long? TryToGetParentMetadataTypeId() => InstanceElements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTermination.InternalName == "Parent")?.ElementDefinition.MetadataTypeId;
		/// <summary>
		/// function returns the metadata type id of the element with "Child" link type
		/// </summary>
		/// <returns>
		/// null if no metadata has a "Child" link type
		/// </returns>
		public long? TryToGetChildMetadataTypeId() => InstanceElements.FirstOrDefault(e => e.ElementDefinition.AssociationLinkTermination.InternalName == "Child")?.ElementDefinition.MetadataTypeId;

		/// <summary>
		/// Creation is stamped only for new entities. The update user is stamped only when the
		/// entity is not deleted and field values really changed.
		/// </summary>
		public override void ManageTrackingProperties(long? userId)
		{
			if (IsNew)
			{
				CreationUserId = userId;
			}
			else if (!IsDeleted && FillUpdateProperties)
			{
				UpdateUserId = userId;
			}
		}

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
	}
}
