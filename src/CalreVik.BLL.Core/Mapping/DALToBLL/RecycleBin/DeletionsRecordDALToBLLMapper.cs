/*
 * Maps deletion records to Deletion business entities and back, copying Id, DeleteTypeId and
 * ScheduleExecutionId.
 */
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.RecycleBin;

public class DeletionsRecordDALToBLLMapper : BaseMapper<DeletionsRecord, Deletion>
{
    /// <summary>
    /// Takes no dependencies, because Deletion entities are created with a parameterless
    /// constructor.
    /// </summary>
    public DeletionsRecordDALToBLLMapper()
    {
    }

    public override Deletion Map(DeletionsRecord source)
    {
        var target = new Deletion();

        MapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(DeletionsRecord source, Deletion target)
    {
        target.Id = source.DeletionId;

        target.DeleteTypeId = source.DeleteTypeId;
        target.ScheduleExecutionId = source.ScheduleExecutionId;
    }

    public override DeletionsRecord ReverseMap(Deletion source)
    {
        var target = new DeletionsRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void ReverseMapToInstance(Deletion source, DeletionsRecord target)
    {
        // Id is written only when set. Otherwise a new record keeps its default key.
        if (source.Id.HasValue)
        {
            target.DeletionId = source.Id.Value;
        }

        // The delete type is required: a Deletion without DeleteTypeId makes .Value throw
        // InvalidOperationException. ScheduleExecutionId is copied as it is.
        target.DeleteTypeId = source.DeleteTypeId!.Value;
        target.ScheduleExecutionId = source.ScheduleExecutionId;
    }
}
