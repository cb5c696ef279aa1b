/*
 * Converts between stored action category records and ActionCategory entities in both directions;
 * Map and ReverseMap create a new object and delegate to MapToInstance or ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

/// <summary>
/// Mapper for <see cref="ActionCategory"/>.
/// </summary>
public class ActionCategoriesRecordDALToBLLMapper : BaseMapper<ActionCategoriesRecord, ActionCategory>
{
    /// <inheritdoc />
    public override ActionCategory Map(ActionCategoriesRecord source)
    {
        var instance = new ActionCategory();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override ActionCategoriesRecord ReverseMap(ActionCategory source)
    {
        ActionCategoriesRecord target = new ActionCategoriesRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(ActionCategoriesRecord source, ActionCategory target)
    {
        target.Id = source.ActionCategoryId;
        // Internal name and description go in through SetInternalFields and come back out through
        // the matching properties in ReverseMapToInstance.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(ActionCategory source, ActionCategoriesRecord target)
    {
        // An entity without an Id leaves ActionCategoryId at the record's default.
        if (source.Id.HasValue)
        {
            target.ActionCategoryId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        // DisplayOrder is copied unchanged in both directions.
        target.DisplayOrder = source.DisplayOrder;
    }
}
