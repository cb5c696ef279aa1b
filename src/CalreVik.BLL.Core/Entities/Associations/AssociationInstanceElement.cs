/*
 * Ties one metadata instance to one end of an association instance through an element definition
 * id. The metadata and the element definition can be assigned as objects or resolved from their
 * ids through the injected services. Validate checks only that the association, metadata and
 * element definition ids are present.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;


namespace CalreVik.BLL.Core.Entities.Associations
{
	[DebuggerDisplay("AssociationInstanceElement Id={Id}")]
	public class AssociationInstanceElement : IIdentifiable, IValidatable
	{
		private readonly IAssociationElementDefinitionService _elementDefinitionService;
		private readonly IMetadataInstanceService _metadataInstanceService;

		/// <summary>
		/// Objects assigned through the setters take precedence over loading by id.
		/// </summary>
		private MetadataInstance _metadataInstance;
		private long? _metadataId;
		private AssociationElementDefinition _elementDefinition;

		public AssociationInstanceElement(IAssociationElementDefinitionService elementDefinitionService, IMetadataInstanceService metadataInstanceService)
		{
			_elementDefinitionService = elementDefinitionService ?? throw new ArgumentNullException(nameof(elementDefinitionService));
			_metadataInstanceService =  metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));

		}

		public bool IsNew => !Id.HasValue;
		public string PrintableIdentifier => $"AssociationInstanceElement:{(Id).SafeToString("null")}";


		public long? Id { get; set; }
		public long? AssociationId { get; set; }
		public AssociationInstance AssociationInstance { get; set; }
		/// <summary>
		/// An explicit id wins; otherwise the assigned Metadata's Id is used, e.g. assigning a
		/// Metadata with Id 42 and no MetadataId makes this return 42, which also satisfies
		/// Validate.
		/// </summary>
		public long? MetadataId { get => _metadataId ?? _metadataInstance?.Id; set => _metadataId = value; }
		public long? AssociationElementDefinitionId { get; set; }

		/// <summary>
		/// Loaded results are not stored, so without an assigned instance each read calls the
		/// service again.
		/// </summary>
		public MetadataInstance Metadata { get => _metadataInstance ?? (MetadataId.HasValue ? _metadataInstanceService.GetById(MetadataId.Value, true) : null); set => _metadataInstance = value; }

		/// <summary>
		/// Returns null whenever AssociationElementDefinitionId is unset, even if an object was
		/// assigned; otherwise the assigned object wins over a service load.
		/// </summary>
		public AssociationElementDefinition ElementDefinition { get => !AssociationElementDefinitionId.HasValue ? null : _elementDefinition ?? _elementDefinitionService.GetById(AssociationElementDefinitionId.Value, false); set => _elementDefinition = value; }

		public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
		{
			if (modelAnomalyFactory == null)
			{
				throw new NullReferenceException("modelAnomalyFactory");
			}
			// Only the id is checked, so setting AssociationInstance alone does not satisfy this
			// rule.
			if (!AssociationId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "AssociationId");
			}
			if (!MetadataId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "MetadataId");
			}
			if (!AssociationElementDefinitionId.HasValue)
			{
				yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingExpectedValue, "AssociationElementDefinitionId");
			}
		}

		public bool IsValid()
		{
			IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
			return !Validate(factory).Any();
		}
	}
}
