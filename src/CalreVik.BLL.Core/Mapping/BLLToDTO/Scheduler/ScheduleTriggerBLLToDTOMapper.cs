/*
 * Copies schedule triggers to and from their DTO: the frequency id, one flag per weekday and the
 * schedule time. Map and ReverseMap create a new target and fill it through the matching in-place
 * method.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.DTO.Scheduler;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Scheduler;

public class ScheduleTriggerBLLToDTOMapper : BaseMapper<ScheduleTrigger, ScheduleTriggerDTO>
{
    #region Methods

    public override ScheduleTriggerDTO Map(ScheduleTrigger source)
    {
        ScheduleTriggerDTO lResult = new();

        MapToInstance(source, lResult);

        return lResult;
    }

    public override ScheduleTrigger ReverseMap(ScheduleTriggerDTO source)
    {
        ScheduleTrigger lResult = new();

        ReverseMapToInstance(source, lResult);

        return lResult;
    }

    public override void MapToInstance(ScheduleTrigger source, ScheduleTriggerDTO target)
    {
        target.Id = source.Id;
        target.ScheduleFrequencyId = source.ScheduleFrequencyId;
        // Each weekday is its own field, Monday through Sunday, so changing the set of days means
        // editing both directions.
        target.Monday = source.Monday;
        target.Tuesday = source.Tuesday;
        target.Wednesday = source.Wednesday;
        target.Thursday = source.Thursday;
        target.Friday = source.Friday;
        target.Saturday = source.Saturday;
        target.Sunday = source.Sunday;
        // ScheduleTime is copied unchanged, with no conversion in either direction.
        target.ScheduleTime = source.ScheduleTime;
    }

    public override void ReverseMapToInstance(ScheduleTriggerDTO source, ScheduleTrigger target)
    {
        // Mirrors MapToInstance field for field, so a round trip reproduces the same values.
        target.Id = source.Id;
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

    #endregion
}
