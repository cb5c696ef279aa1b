/*
 * Converts between stored metadata operation records and MetadataOperation entities in both
 * directions; Map and ReverseMap create a new object and delegate to the matching instance method.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

/// <summary>
/// Mapper for <see cref="MetadataOperation"/>.
/// </summary>
public class MetadataOperationsRecordDALToBLLMapper : BaseMapper<MetadataOperationsRecord, MetadataOperation>
{
    /// <inheritdoc />
    public override MetadataOperation Map(MetadataOperationsRecord source)
    {
        var instance = new MetadataOperation();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override MetadataOperationsRecord ReverseMap(MetadataOperation source)
    {
        MetadataOperationsRecord target = new MetadataOperationsRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(MetadataOperationsRecord source, MetadataOperation target)
    {
        target.Id = source.MetadataOperationId;
        // Name and description enter through SetInternalFields and are read back from the
        // InternalName and InternalDescription properties in ReverseMapToInstance.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(MetadataOperation source, MetadataOperationsRecord target)
    {
        // Without an Id on the entity, MetadataOperationId keeps the record's default.
        if (source.Id.HasValue)
        {
            target.MetadataOperationId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        // DisplayOrder is copied unchanged in both directions.
        target.DisplayOrder = source.DisplayOrder;
    }
}
