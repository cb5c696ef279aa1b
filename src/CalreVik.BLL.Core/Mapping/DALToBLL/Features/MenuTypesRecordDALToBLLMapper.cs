/*
 * Maps menu type records to MenuType business entities and back, copying Id and DisplayOrder in
 * both directions. The internal name and description enter the entity through SetInternalFields.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Features;

public class MenuTypesRecordDALToBLLMapper : BaseMapper<MenuTypesRecord, MenuType>
{
    public override MenuType Map(MenuTypesRecord source)
    {
        var target = new MenuType();

        MapToInstance(source, target);

        return target;
    }

    public override MenuTypesRecord ReverseMap(MenuType source)
    {
        var target = new MenuTypesRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(MenuTypesRecord source, MenuType target)
    {
        target.Id = source.MenuTypeId;
        // Name and description are set as a pair through this method, while on the record they are
        // two plain properties assigned separately in ReverseMapToInstance.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
    }

    public override void ReverseMapToInstance(MenuType source, MenuTypesRecord target)
    {
        // Only a set Id overwrites the record key. An entity without one leaves the key of a new
        // record at its default.
        if (source.Id.HasValue)
        {
            target.MenuTypeId = source.Id.Value;
        }
        target.InternalName        = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder        = source.DisplayOrder;
    }
}
