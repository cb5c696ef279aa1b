/*
 * Maps application feature category records from the data layer to business entities and back.
 * Internal name and description reach the entity through SetInternalFields but are assigned as
 * plain properties on the record. Id, PictureKey and DisplayOrder are copied directly in both
 * directions.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Features;

public class ApplicationFeatureCategoriesRecordDALToBLLMapper
    : BaseMapper<ApplicationFeatureCategoriesRecord, ApplicationFeatureCategory>
{
    public override ApplicationFeatureCategory Map(ApplicationFeatureCategoriesRecord source)
    {
        var target = new ApplicationFeatureCategory();

        MapToInstance(source, target);

        return target;
    }

    public override ApplicationFeatureCategoriesRecord ReverseMap(ApplicationFeatureCategory source)
    {
        var target = new ApplicationFeatureCategoriesRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(ApplicationFeatureCategoriesRecord source, ApplicationFeatureCategory target)
    {
        target.Id = source.ApplicationFeatureCategoryId;
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.PictureKey = source.PictureKey;
        target.DisplayOrder = source.DisplayOrder;
    }

    public override void ReverseMapToInstance(ApplicationFeatureCategory source, ApplicationFeatureCategoriesRecord target)
    {
        // A category without an Id leaves the record's key untouched, so a fresh record from
        // ReverseMap keeps its default key. When an existing record is passed in, its key is
        // overwritten only when the entity carries an Id.
        if (source.Id.HasValue)
        {
            target.ApplicationFeatureCategoryId  = source.Id.Value;
        }
        target.InternalName         = source.InternalName;
        target.InternalDescription  = source.InternalDescription;
        target.PictureKey           = source.PictureKey;
        target.DisplayOrder         = source.DisplayOrder;
    }
}
