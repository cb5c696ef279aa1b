/*
 * Models an association definition: a link type id plus the element definitions that form its
 * ends, with soft-delete state, validation and translated labels. The link type is looked up
 * through the injected service on each read of AssociationLinkType, and labels come from the
 * translation provider. Elements enter through AddDefinitionElements, which applies the same link
 * type check that Validate reports, so AssociationLinkTypeId should be set before elements are
 * added. Deletion is only recorded on the object: MarkForDeletion stamps DeleteTime and
 * DeleteUserId and raises DeleteAtNextSave.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

#pragma warning disable CS1591

namespace CalreVik.BLL.Core.Entities.Associations
{
	[DebuggerDisplay("AssociationDefinition Id={Id}")]
	public class AssociationDefinition : IValidatable, ILogicalDelete, ITranslatableEntity, IIdentifiable
	{
		private readonly IAssociationLinkTypeService _associationLinkTypeService;
		private readonly IEntityTranslationProvider _entityTranslationProvider;

		public AssociationDefinition(IAssociationLinkTypeService associationLinkTypeService, IEntityTranslationProvider entityTranslationProvider)
		{
			// Both services are required, so a null argument throws here rather than at the first
			// lookup or label read.
			_associationLinkTypeService = associationLinkTypeService ?? throw new ArgumentNullException(nameof(associationLinkTypeService));
			_entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
			// Starting with an empty list lets Validate, IsSelfAssociation and GetLabel run on a
			// new definition without null checks.
			ElementDefinitions = [];
		}

		public bool IsNew => !Id.HasValue;
		public string PrintableIdentifier => $"AssociationDefinition:{(Id).SafeToString("null")}";


		public long? Id { get; set; }

		public long? AssociationLinkTypeId { get; set; }

		public int? DisplayOrder { get; set; }

		public bool ShowInPortalPage { get; set; }

		public bool UserDeletable { get; set; }

		public bool IsVisible { get; set; }

		public bool RegroupInImpactAnalysis { get; set; }

		public bool IsDataQuality { get; set; }

		public bool IsReferenceData { get; set; }

		public long? ReferenceDataLinkTerminationId { get; set; }

		public DateTime? CreationTime { get; internal set; }

		public long? CreationUserId { get; internal set; }


		public DateTime? DeleteTime { get; internal set; }

		public long? DeleteUserId { get; internal set; }

		public List<AssociationElementDefinition> ElementDefinitions { get; internal set; }

		public bool DisplayFieldForImpactAnalysis { get; set; }
		public long? FieldIdForImpactAnalysis { get; set; }

		/// <summary>
		/// Not cached: every read calls the service again, and an unset id gives null.
		/// </summary>
		public AssociationLinkType AssociationLinkType => AssociationLinkTypeId.HasValue
			? _associationLinkTypeService.GetById(AssociationLinkTypeId.Value, false, false)
			: null;

		/// <summary>
		/// True when every element has the same MetadataTypeId, for example two elements both of
		/// type 5; types 5 and 7 give a count of 2 and so false, and an empty list gives a count of
		/// 0 and so false.
		/// </summary>
		public bool IsSelfAssociation => ElementDefinitions.Select(e => e.MetadataTypeId).Distinct().Count() == 1;

		public bool DeleteAtNextSave { get; internal set; }

		public bool IsDeleted => DeleteTime.HasValue;

		public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
		{
			// Checked first, so any deletionId throws even when the definition is already marked
			// for deletion.
			if (deletionId.HasValue)
			{
				throw new NotImplementedException("The AssociationDefinition entity does not support deletions");
			}
			// Repeated calls stop here and keep the first DeleteTime and DeleteUserId.
			if (DeleteAtNextSave)
			{
				return;
			}
			// Definitions already deleted, or never saved (Id null), cannot be marked and throw
			// InvalidOperationException.
			if (IsDeleted)
			{
				throw new InvalidOperationException("AssociationDefinition with Id " + Id.ToString() + " : unable to delete an entity already deleted");
			}
			if (IsNew)
			{
				throw new InvalidOperationException("AssociationDefinition : unable to delete an entity with PK = null");
			}
			// The time is in UTC, and setting it makes IsDeleted true.
			DeleteTime = DateTime.UtcNow;
			DeleteUserId = deleteUserId;
			DeleteAtNextSave = true;
		}

		public void Undelete()
		{
			if (IsDeleted)
			{
				DeleteTime = null;
				DeleteUserId = null;
			}
		}

		/// <summary>
		/// As an iterator, nothing runs, not even the null check, until the result is enumerated,
		/// and each broken rule yields one error.
		/// </summary>
		public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
		{
			if (modelAnomalyFactory == null)
			{
				throw new NullReferenceException("modelAnomalyFactory");
			}
			if (!AssociationLinkTypeId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "AssociationLinkTypeId");
			}
			// An empty element list is not reported; only a single element, or elements whose
			// termination belongs to another link type, are.
			if (ElementDefinitions.Any())
			{
				if (ElementDefinitions.Count < 2)
					yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BadEntityComposition, "ElementDefinitions", "Association definition must have at least two elements associated.");
				if (!VerifyDefinitionElements(ElementDefinitions))
					yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BadEntityComposition, "ElementDefinitions", "One or more of the elements is intended for a different LinkType than the current association's LinkType.");
			}
		}

		/// <summary>
		/// Any stops at the first yielded error, so later rules are not evaluated.
		/// </summary>
		public bool IsValid()
		{
			IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
			return !Validate(factory).Any();
		}

		public string TranslationGroupKey => "Entities.AssociationDefinitions";

		/// <summary>
		/// When the provider returns an empty string, the label is built from the element types'
		/// labels in list order, each followed by a space that TrimEnd removes, e.g. "Application"
		/// and "Server" give "Application Server".
		/// </summary>
		public virtual string GetLabel(ILanguage language = null)
		{
			var result = _entityTranslationProvider.GetLabel(this, string.Empty, language);
			if (result == string.Empty)
			{
				foreach (var definition in ElementDefinitions)
				{
					result += $"{definition.MetadataType.GetLabel()} ";
				}
			}
			return result.TrimEnd();
		}

		public virtual string GetDescription()
		{
			return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty);
		}

		/// <summary>
		/// The whole input is checked before anything is added, so one bad element rejects them
		/// all; the rest are appended after existing elements, ordered by their termination's
		/// DisplayOrder with missing values first, and existing elements are not re-sorted.
		/// </summary>
		public void AddDefinitionElements(IEnumerable<AssociationElementDefinition> list)
		{
			// Materialized once so the check and the append use the same elements.
			var aedList = list.ToList();
			if (!VerifyDefinitionElements(aedList))
				throw new InvalidOperationException("One or more of the elements is intended for a different LinkType than the current association's LinkType.");
			ElementDefinitions.AddRange(aedList.OrderBy(aed => aed.AssociationLinkTermination?.DisplayOrder));
		}

		/// <summary>
		/// All returns true for an empty sequence; when AssociationLinkTypeId is null, an element
		/// passes only if its termination's link type id is null too.
		/// </summary>
		private bool VerifyDefinitionElements(IEnumerable<AssociationElementDefinition> list)
			=> list.All(aed => aed.AssociationLinkTermination.AssociationLinkTypeId == AssociationLinkTypeId);

		/// <summary>
		/// Each conversion wraps the definition in a new FieldAssociableElement.
		/// </summary>
		public static implicit operator FieldAssociableElement(AssociationDefinition associationDefinition)
		{
			return new FieldAssociableElement(associationDefinition);
		}

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
	}
}
