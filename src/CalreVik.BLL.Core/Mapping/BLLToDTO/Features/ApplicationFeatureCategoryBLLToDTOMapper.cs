/*
 * Copies application feature categories to and from their DTO. Each Map or ReverseMap creates a
 * new target and delegates to the matching in-place method, which copies the same five values in
 * either direction.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Contracts.DTO.Features;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Features;

public class ApplicationFeatureCategoryBLLToDTOMapper : BaseMapper<ApplicationFeatureCategory, ApplicationFeatureCategoryDTO>
{
    #region Methods

    public override ApplicationFeatureCategoryDTO Map(ApplicationFeatureCategory source)
    {
        ApplicationFeatureCategoryDTO lResult = new();

        this.MapToInstance(source, lResult);

        return lResult;
    }

    public override ApplicationFeatureCategory ReverseMap(ApplicationFeatureCategoryDTO source)
    {
        // Uses the parameterless constructor, because this entity needs no service.
        ApplicationFeatureCategory lApplicationFeatureCategory = new();

        this.ReverseMapToInstance(source, lApplicationFeatureCategory);

        return lApplicationFeatureCategory;
    }

    public override void MapToInstance(ApplicationFeatureCategory source, ApplicationFeatureCategoryDTO target)
    {
        // MapToInstance overwrites the target's fields, so it can also refresh an existing DTO.
        target.Id = source.Id;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.PictureKey = source.PictureKey;
        target.DisplayOrder = source.DisplayOrder;
    }

    public override void ReverseMapToInstance(ApplicationFeatureCategoryDTO source, ApplicationFeatureCategory target)
    {
        target.Id = source.Id;
        // Name and description are set together through SetInternalFields, not by separate
        // property assignments.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.PictureKey = source.PictureKey;
        target.DisplayOrder = source.DisplayOrder;
    }

    #endregion
}
