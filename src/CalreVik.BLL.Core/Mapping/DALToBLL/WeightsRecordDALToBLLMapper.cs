/*
 * Converts between stored weighting records and Weight entities in both directions, with Map and
 * ReverseMap creating a new object and delegating to the matching instance method.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

/// <summary>
/// Mapper for <see cref="Weight"/>.
/// </summary>
public class WeightsRecordDALToBLLMapper : BaseMapper<WeightsRecord, Weight>
{

    /// <inheritdoc />
    public override Weight Map(WeightsRecord source)
    {
        var instance = new Weight();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override WeightsRecord ReverseMap(Weight source)
    {
        WeightsRecord target = new WeightsRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(WeightsRecord source, Weight target)
    {
        target.Id = source.WeightingId;
        // Name and description are set together through SetInternalFields on the way in, while
        // ReverseMapToInstance reads them back through the InternalName and InternalDescription
        // properties.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
        target.IsDefault = source.IsDefault;
        target.IsVisible = source.IsVisible;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(Weight source, WeightsRecord target)
    {
        // WeightingId is set only when the entity has an Id; otherwise the record keeps its
        // default key.
        if (source.Id.HasValue)
        {
            target.WeightingId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.IsDefault = source.IsDefault;
        target.IsVisible = source.IsVisible;
    }
}
