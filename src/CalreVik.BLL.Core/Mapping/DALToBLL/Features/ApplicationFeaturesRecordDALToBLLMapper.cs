/*
 * Maps application feature records to ApplicationFeature business entities and back. Map builds
 * each entity with the category service. The mapper copies only the category id, never a category
 * object. Internal name and description enter the entity through SetInternalFields.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Features;

public class ApplicationFeaturesRecordDALToBLLMapper : BaseMapper<ApplicationFeaturesRecord, ApplicationFeature>
{
    /// <summary>
    /// Held only to construct entities in Map. It is not used during copying.
    /// </summary>
    private IApplicationFeatureCategoryService _categoryService;

    public ApplicationFeaturesRecordDALToBLLMapper(IApplicationFeatureCategoryService categoryService)
    {
        _categoryService = categoryService;
    }

    public override ApplicationFeature Map(ApplicationFeaturesRecord source)
    {
        var target = new ApplicationFeature(_categoryService);

        MapToInstance(source, target);

        return target;
    }

    public override ApplicationFeaturesRecord ReverseMap(ApplicationFeature source)
    {
        var target = new ApplicationFeaturesRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(ApplicationFeaturesRecord source, ApplicationFeature target)
    {
        target.Id = source.ApplicationFeatureId;
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.ApplicationFeatureCategoryId = source.ApplicationFeatureCategoryId;
        target.PictureKey                   = source.PictureKey;
        target.DisplayOrder                 = source.DisplayOrder;
    }

    public override void ReverseMapToInstance(ApplicationFeature source, ApplicationFeaturesRecord target)
    {
        // Id is written only when present. Otherwise a new record keeps its default key.
        if (source.Id.HasValue)
        {
            target.ApplicationFeatureId = source.Id.Value;
        }
        target.InternalDescription          = source.InternalDescription;
        target.InternalName                 = source.InternalName;
        // The category id is required on the record. An entity with no
        // ApplicationFeatureCategoryId makes .Value throw InvalidOperationException.
        target.ApplicationFeatureCategoryId = source.ApplicationFeatureCategoryId!.Value;
        target.PictureKey                   = source.PictureKey;
        target.DisplayOrder                 = source.DisplayOrder;
    }
}
