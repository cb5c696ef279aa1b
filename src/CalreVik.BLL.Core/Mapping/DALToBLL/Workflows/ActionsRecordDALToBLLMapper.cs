/*
 * Converts between stored action records and workflow Action entities in both directions; the
 * using alias makes Action mean the workflow entity throughout the file.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using Action = CalreVik.BLL.Core.Entities.Workflows.Action;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

/// <summary>
/// Mapper for <see cref="Action"/>.
/// </summary>
public class ActionsRecordDALToBLLMapper : BaseMapper<ActionsRecord, Action>
{
    /// <inheritdoc />
    public override Action Map(ActionsRecord source)
    {
        var instance = new Action();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override ActionsRecord ReverseMap(Action source)
    {
        ActionsRecord target = new ActionsRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(ActionsRecord source, Action target)
    {
        target.Id = source.ActionId;
        // Name and description enter through SetInternalFields and leave through the InternalName
        // and InternalDescription properties in ReverseMapToInstance.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
        target.ActionCategoryId = source.ActionCategoryId;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(Action source, ActionsRecord target)
    {
        // ActionId stays at its default when the entity has no Id.
        if (source.Id.HasValue)
        {
            target.ActionId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        // ActionCategoryId is copied as is in both directions, with no presence check.
        target.ActionCategoryId = source.ActionCategoryId;
    }
}
