/*
 * Maps the records that pair an application feature with a menu into business entities and back.
 * Each direction copies the Id, ApplicationFeatureId and MenuId.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Features;

public class ApplicationFeatureMenusRecordDALToBLLMapper : BaseMapper<ApplicationFeatureMenusRecord, ApplicationFeatureMenu>
{
    public override ApplicationFeatureMenu Map(ApplicationFeatureMenusRecord source)
    {
        var target = new ApplicationFeatureMenu();

        MapToInstance(source, target);

        return target;
    }

    public override ApplicationFeatureMenusRecord ReverseMap(ApplicationFeatureMenu source)
    {
        var target = new ApplicationFeatureMenusRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(ApplicationFeatureMenusRecord source, ApplicationFeatureMenu target)
    {
        // MenusRecordDALToBLLMapper calls this through MapList to fill a menu's
        // RequiredApplicationFeatures.
        target.Id = source.ApplicationFeatureMenuId;
        target.ApplicationFeatureId = source.ApplicationFeatureId;
        target.MenuId = source.MenuId;
    }

    public override void ReverseMapToInstance(ApplicationFeatureMenu source, ApplicationFeatureMenusRecord target)
    {
        // The key is written only when the entity has an Id, so an unsaved entry keeps the
        // record's default key.
        if (source.Id.HasValue)
        {
            target.ApplicationFeatureMenuId = source.Id.Value;
        }
        target.ApplicationFeatureId = source.ApplicationFeatureId;
        target.MenuId               = source.MenuId;
    }
}
