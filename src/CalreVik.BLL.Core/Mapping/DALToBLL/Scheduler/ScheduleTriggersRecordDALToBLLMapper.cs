/*
 * Copies schedule triggers between the data-layer record and the business-layer ScheduleTrigger.
 * Map and ReverseMap create a new target and hand it to the matching instance method, so one set
 * of field copies serves both new and existing objects. The fields copied are the id, the
 * frequency id, the seven weekday flags and the schedule time.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;

public class ScheduleTriggersRecordDALToBLLMapper : BaseMapper<ScheduleTriggersRecord, ScheduleTrigger>
{
    public override ScheduleTrigger Map(ScheduleTriggersRecord source)
    {
        var result = new ScheduleTrigger();
        MapToInstance(source, result);
        return result;
    }

    public override ScheduleTriggersRecord ReverseMap(ScheduleTrigger source)
    {
        var result = new ScheduleTriggersRecord();
        ReverseMapToInstance(source, result);
        return result;
    }

    public override void MapToInstance(ScheduleTriggersRecord source, ScheduleTrigger target)
    {
        // Each field is copied one by one, so a field added to the record must be added here and
        // in ReverseMapToInstance.
        target.Id = source.ScheduleTriggerId;
        target.ScheduleFrequencyId = source.ScheduleFrequencyId;
        target.Monday = source.Monday;
        target.Tuesday = source.Tuesday;
        target.Wednesday = source.Wednesday;
        target.Thursday = source.Thursday;
        target.Friday = source.Friday;
        target.Saturday = source.Saturday;
        target.Sunday = source.Sunday;
        target.ScheduleTime = source.ScheduleTime;
    }

    public override void ReverseMapToInstance(ScheduleTrigger source, ScheduleTriggersRecord target)
    {
        // A null Id leaves ScheduleTriggerId as it was. For example, a trigger with no id mapped
        // onto an existing record keeps that record's key while every other field is overwritten.
        if (source.Id.HasValue)
        {
            target.ScheduleTriggerId = source.Id.Value;
        }

        // The remaining fields are copied whatever their values, matching MapToInstance field for
        // field.
        target.ScheduleFrequencyId = source.ScheduleFrequencyId;
        target.Monday = source.Monday;
        target.Tuesday = source.Tuesday;
        target.Wednesday = source.Wednesday;
        target.Thursday = source.Thursday;
        target.Friday = source.Friday;
        target.Saturday = source.Saturday;
        target.Sunday = source.Sunday;
        target.ScheduleTime = source.ScheduleTime;
    }
}
