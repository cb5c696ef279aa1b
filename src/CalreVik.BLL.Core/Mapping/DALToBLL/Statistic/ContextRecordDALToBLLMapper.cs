/*
 * Converts stored context rows to business Context objects and back. Map and ReverseMap each
 * create an empty target and delegate to the matching instance method, which copies the id, the
 * internal name and the display order.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;

public class ContextRecordDALToBLLMapper : BaseMapper<ContextsRecord, Context>
{
    public ContextRecordDALToBLLMapper()
    {
    }

    public override Context Map(ContextsRecord source)
    {
        Context target = new();

        MapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(ContextsRecord source, Context target)
    {
        target.Id = source.ContextId;
        target.InternalName = source.InternalName;
        target.DisplayOrder = source.DisplayOrder;
    }

    public override ContextsRecord ReverseMap(Context source)
    {
        ContextsRecord target = new();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void ReverseMapToInstance(Context source, ContextsRecord target)
    {
        // Only a present Id overwrites ContextId, so a new Context mapped onto an existing record
        // keeps that record's id.
        if (source.Id.HasValue)
            target.ContextId = source.Id.Value;

        target.InternalName = source.InternalName;
        target.DisplayOrder = source.DisplayOrder;
    }
}
