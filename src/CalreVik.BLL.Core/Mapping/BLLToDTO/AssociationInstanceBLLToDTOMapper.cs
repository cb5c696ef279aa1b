using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.DTO.Associations;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

/// <summary>
/// Service class that provides mapping between BLL and DTO Association instances.
/// </summary>
public class AssociationInstanceBLLToDTOMapper : BaseMapper<AssociationInstance, AssociationInstanceDTO> {
	private readonly IAssociationDefinitionService _associationDefinitionService;
	private readonly IFieldService _fieldService;
	private readonly ITranslationContext _translationContext;
	private readonly IStateService _stateService;

	/// <summary>
	/// create new instance of <see cref="AssociationInstanceBLLToDTOMapper"/> class.
	/// </summary>
	public AssociationInstanceBLLToDTOMapper(
		IAssociationDefinitionService associationDefinitionService,
		IFieldService fieldService,
		ITranslationContext translationContext,
		IStateService stateService) {

		// Three of the four services are checked here, so a missing one fails at construction
		// instead of later inside ReverseMap. The state service is stored as given and may be
		// null.
		_associationDefinitionService = associationDefinitionService ?? throw new ArgumentNullException(nameof(associationDefinitionService));
		_fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
		_translationContext = translationContext ?? throw new ArgumentNullException(nameof(translationContext));
		// No null check: a null state service is passed straight into every AssociationInstance
		// built by ReverseMap.
		_stateService = stateService;
	}

	/// <summary>
	/// Copy properties from source Association instance to the target DTO instance.
	/// </summary>
	/// <param name="source">given BLL AssociationInstance instance.</param>
	/// <param name="target"> the DTO AssociationInstanceDTO instance.</param>
	public override void MapToInstance(AssociationInstance source, AssociationInstanceDTO target) {
		// The audit and deletion fields (creation, update, delete, DeletionId) are copied both
		// ways, so a round trip keeps an instance's history and soft-delete state unchanged.
		target.Id = source.Id;
		target.AssociationDefinitionId = source.AssociationDefinitionId;
		// CompositeKey and ElementsSignature are copied as stored values, not recomputed, so the
		// DTO reflects whatever the entity held at mapping time.
		target.CompositeKey = source.CompositeKey;
		target.ElementsSignature = source.ElementsSignature;
		target.EventTriggerId = source.EventTriggerId;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.UpdateTime = source.UpdateTime;
		target.UpdateUserId = source.UpdateUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
		target.DeletionId = source.DeletionId;
	}

	/// <summary>
	/// Copy properties from the DTO AssociationInstanceDTO instance to the target BLL AssociationInstance instance.
	/// </summary>
	/// <param name="source">the DTO AssociationInstanceDTO instance.</param>
	/// <param name="target">given BLL AssociationInstance instance.</param>
	public override void ReverseMapToInstance(AssociationInstanceDTO source, AssociationInstance target) {
		target.Id = source.Id;
		target.AssociationDefinitionId = source.AssociationDefinitionId;
		target.CompositeKey = source.CompositeKey;
		target.ElementsSignature = source.ElementsSignature;
		target.EventTriggerId = source.EventTriggerId;
		target.CreationTime = source.CreationTime;
		target.CreationUserId = source.CreationUserId;
		target.UpdateTime = source.UpdateTime;
		target.UpdateUserId = source.UpdateUserId;
		target.DeleteTime = source.DeleteTime;
		target.DeleteUserId = source.DeleteUserId;
		target.DeletionId = source.DeletionId;
	}

	/// <summary>
	/// Map given BLL AssociationInstance instance to new instance of DTO AssociationInstanceDTO.
	/// </summary>
	/// <param name="source">given BLL AssociationInstance instance.</param>
	public override AssociationInstanceDTO Map(AssociationInstance source) {
		var target = new AssociationInstanceDTO();
		MapToInstance(source, target);
		return target;
	}

	/// <summary>
	/// Map given DTO AssociationInstanceDTO instance to new instance of BLL AssociationInstance.
	/// </summary>
	/// <param name="source">given DTO AssociationInstanceDTO instance.</param>
	public override AssociationInstance ReverseMap(AssociationInstanceDTO source) {
		// The entity receives the translation context and the definition, field and state
		// services, so a reverse-mapped instance can use them like one created elsewhere.
		var target = new AssociationInstance(_translationContext, _associationDefinitionService, _fieldService, _stateService);
		ReverseMapToInstance(source, target);
		return target;
	}
}
