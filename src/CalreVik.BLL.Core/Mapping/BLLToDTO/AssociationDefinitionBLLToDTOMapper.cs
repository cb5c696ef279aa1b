/*
 * Converts association definitions, including their delete and audit data, between the business
 * entity and its DTO. The two injected services play no part in copying. ReverseMap passes them to
 * the entity constructor, because a business AssociationDefinition is built with them and the DTO
 * needs none. Map and ReverseMap each create a target and hand it to the ToInstance method for
 * that direction. Both directions copy the same sixteen properties.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Associations;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class AssociationDefinitionBLLToDTOMapper : BaseMapper<AssociationDefinition, AssociationDefinitionDTO>
{
    /// <summary>
    /// Held only to construct entities in ReverseMap. Neither constructor argument is checked for
    /// null here.
    /// </summary>
    private readonly IAssociationLinkTypeService _associationLinkTypeService;
    private readonly IEntityTranslationProvider  _entityTranslationProvider;

    public AssociationDefinitionBLLToDTOMapper(
        IAssociationLinkTypeService associationLinkTypeService, 
        IEntityTranslationProvider entityTranslationProvider)
    {
        _associationLinkTypeService = associationLinkTypeService;
        _entityTranslationProvider  = entityTranslationProvider;
    }

    public override AssociationDefinitionDTO Map(AssociationDefinition source)
    {
        var target = new AssociationDefinitionDTO();

        MapToInstance(source, target);

        return target;
    }

    public override AssociationDefinition ReverseMap(AssociationDefinitionDTO source)
    {
        var target = new AssociationDefinition(_associationLinkTypeService, _entityTranslationProvider);

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(AssociationDefinition source, AssociationDefinitionDTO target)
    {
        target.Id                 = source.Id;
        target.AssociationLinkTypeId   = source.AssociationLinkTypeId;
        target.DisplayOrder       = source.DisplayOrder;
        // The entity property is ShowInPortalPage but the DTO calls it ShowInPortalMenu.
        // ReverseMapToInstance pairs them the same way, so renaming either side means editing both
        // methods.
        target.ShowInPortalMenu   = source.ShowInPortalPage;
        target.UserDeletable      = source.UserDeletable;
        target.IsVisible          = source.IsVisible;
        target.IsDataQuality      = source.IsDataQuality;
        target.CreationTime       = source.CreationTime;
        target.CreationUserId     = source.CreationUserId;
        // Delete time and delete user are copied as they are, so a definition that carries delete
        // data keeps it on the DTO side and gets it back on the reverse trip.
        target.DeleteTime         = source.DeleteTime;
        target.DeleteUserId       = source.DeleteUserId;
        target.RegroupInImpactAnalysis    = source.RegroupInImpactAnalysis;
        target.IsReferenceData            = source.IsReferenceData;
        target.ReferenceDataLinkTerminationId = source.ReferenceDataLinkTerminationId;
        target.DisplayFieldForImpactAnalysis = source.DisplayFieldForImpactAnalysis;
        target.FieldIdForImpactAnalysis = source.FieldIdForImpactAnalysis;
    }

    public override void ReverseMapToInstance(AssociationDefinitionDTO source, AssociationDefinition target)
    {
        target.Id                   = source.Id;
        target.AssociationLinkTypeId     = source.AssociationLinkTypeId;
        target.DisplayOrder         = source.DisplayOrder;
        target.ShowInPortalPage     = source.ShowInPortalMenu;
        target.UserDeletable        = source.UserDeletable;
        target.IsVisible            = source.IsVisible;
        target.IsDataQuality        = source.IsDataQuality;
        // RegroupInImpactAnalysis comes earlier here than in MapToInstance. Each assignment is
        // independent of the others, so their order has no effect.
        target.RegroupInImpactAnalysis = source.RegroupInImpactAnalysis;
        target.CreationTime         = source.CreationTime;
        target.CreationUserId       = source.CreationUserId;
        target.DeleteTime           = source.DeleteTime;
        target.DeleteUserId         = source.DeleteUserId;
        target.IsReferenceData            = source.IsReferenceData;
        target.ReferenceDataLinkTerminationId = source.ReferenceDataLinkTerminationId;
        target.DisplayFieldForImpactAnalysis = source.DisplayFieldForImpactAnalysis;
        target.FieldIdForImpactAnalysis = source.FieldIdForImpactAnalysis;
    }
}
