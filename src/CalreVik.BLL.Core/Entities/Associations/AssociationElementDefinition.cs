/*
 * Describes one end of an association definition: which metadata type takes part and through which
 * link termination, both referenced by ids resolved on demand through the injected services.
 * Validate and IsValid check that the three ids are set, and labels come from the translation
 * provider. IsParentOrSource tells which side the element is on, and AssociationInstance uses it
 * to pick MetadataFrom and MetadataTo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

#pragma warning disable CS1591

namespace CalreVik.BLL.Core.Entities.Associations
{
	[DebuggerDisplay("AssociationElementDefinition Id={Id}")]
	public class AssociationElementDefinition : IValidatable, ITranslatableEntity, IIdentifiable
	{
		private readonly IAssociationLinkTerminationService _linkTerminationService;
		private readonly IMetadataTypeService _metadataTypeService;
		private readonly IEntityTranslationProvider _entityTranslationProvider;


		public bool IsNew => !Id.HasValue;
		public string PrintableIdentifier => $"AssociationElementDefinition:{(Id).SafeToString("null")}";

		/// <summary>
		/// All three services are required, so a null argument throws ArgumentNullException here.
		/// </summary>
		public AssociationElementDefinition(IAssociationLinkTerminationService linkTerminationService, IMetadataTypeService metadataTypeService, IEntityTranslationProvider entityTranslationProvider)
		{
			_linkTerminationService = linkTerminationService ?? throw new ArgumentNullException(nameof(linkTerminationService));
			_metadataTypeService = metadataTypeService ?? throw new ArgumentNullException(nameof(metadataTypeService));
			_entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
		}

		public long? Id { get; set; }
		public long? AssociationDefinitionId { get; set; }
		public long? MetadataTypeId { get; set; }
		public long? AssociationLinkTerminationId { get; set; }

		/// <summary>
		/// Both navigation properties call their service on every read and give null when the id is
		/// unset.
		/// </summary>
		public AssociationLinkTermination AssociationLinkTermination => AssociationLinkTerminationId.HasValue
			? _linkTerminationService.GetById(AssociationLinkTerminationId.Value, false, false)
			: null;

		public MetadataType MetadataType => MetadataTypeId.HasValue
			? _metadataTypeService.GetById(MetadataTypeId.Value, false, false)
			: null;

		/// <summary>
		/// As an iterator, the null check and the rules run only when the result is enumerated;
		/// each missing id yields its own error, so there are up to three.
		/// </summary>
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
			if (!MetadataTypeId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "MetadataTypeId");
			}
			if (!AssociationLinkTerminationId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "AssociationLinkTerminationId");
			}
		}

		public bool IsValid()
		{
			IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
			return !Validate(factory).Any();
		}

		public string TranslationGroupKey => "Entities.AssociationElementDefinitions";

		/// <summary>
		/// Unlike GetDescription, provider failures are caught, logged as a warning with
		/// PrintableIdentifier, and replaced by a fixed message, so they do not reach the caller.
		/// </summary>
		public virtual string GetLabel(ILanguage language = null)
		{
			try
			{
				return _entityTranslationProvider.GetLabel(this, null, language);
			}
			catch (Exception ex)
			{
				Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
				return "Internal error while resolving translation";
			}
		}

		public virtual string GetDescription()
		{
			return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty);
		}

		/// <summary>
		/// Reads AssociationLinkTermination twice, each a service call; true for a "Parent" or
		/// "Source" termination and false otherwise, so AssociationInstance treats every other end
		/// as MetadataTo.
		/// </summary>
		public bool IsParentOrSource => AssociationLinkTermination.Is("Parent") || AssociationLinkTermination.Is("Source");

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
	}
}
