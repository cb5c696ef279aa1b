/*
 * Copies application features to and from their DTO field by field. Map and ReverseMap create the
 * target and fill it through the matching in-place method.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO.Features;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Features;

public class ApplicationFeatureBLLToDTOMapper : BaseMapper<ApplicationFeature, ApplicationFeatureDTO>
{
    /// <summary>
    /// Used only to construct the entities that ReverseMap returns.
    /// </summary>
    private readonly IApplicationFeatureCategoryService _categoryService;

    public ApplicationFeatureBLLToDTOMapper(IApplicationFeatureCategoryService categoryService)
    {
        _categoryService = categoryService;
    }

    #region Methods

    public override ApplicationFeatureDTO Map(ApplicationFeature source)
    {
        var lResult = new ApplicationFeatureDTO();

        this.MapToInstance(source, lResult);

        return lResult;
    }

    public override ApplicationFeature ReverseMap(ApplicationFeatureDTO source)
    {
        // The entity is constructed with the injected category service before its fields are
        // filled.
        var lApplicationFeature = new ApplicationFeature(_categoryService);

        this.ReverseMapToInstance(source, lApplicationFeature);

        return lApplicationFeature;
    }

    public override void MapToInstance(ApplicationFeature source, ApplicationFeatureDTO target)
    {
        target.Id = source.Id;
        target.InternalDescription = source.InternalDescription;
        target.InternalName = source.InternalName;
        // Only the category id is copied; no category object is mapped here.
        target.ApplicationFeatureCategoryId = source.ApplicationFeatureCategoryId;
        target.PictureKey = source.PictureKey;
        target.DisplayOrder = source.DisplayOrder;
    }

    public override void ReverseMapToInstance(ApplicationFeatureDTO source, ApplicationFeature target)
    {
        target.Id = source.Id;
        // Name and description go through SetInternalFields together, in that order, instead of
        // direct assignment.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.ApplicationFeatureCategoryId = source.ApplicationFeatureCategoryId;
        target.PictureKey = source.PictureKey;
        target.DisplayOrder = source.DisplayOrder;
    }

    #endregion
}
