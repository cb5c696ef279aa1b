/*
 * Converts schedule rows to Schedule entities and back with a one-to-one copy of every column. Map
 * creates the entity with the technology and connector services, and MapToInstance fills it.
 * ReverseMap starts from an empty record and fills it through ReverseMapToInstance. Both
 * directions copy the same thirteen fields, so a column added to one method must also be added to
 * the other, or it will be lost on a round trip.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps SchedulesRecord rows to Schedule entities and back.
    /// </summary>
    public class SchedulesDALToBLLMapper : BaseMapper<SchedulesRecord, Schedule>
    {
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleConnectorService _scheduleConnectorService;

        public SchedulesDALToBLLMapper(IScheduleTechnologyService scheduleTechnologyService, IScheduleConnectorService scheduleConnectorService)
        {
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleConnectorService = scheduleConnectorService;
        }

        public override Schedule Map(SchedulesRecord source)
        {
            // Both services are passed into the entity at construction, so a Schedule created here
            // can reach them without further setup.
            var target = new Schedule(_scheduleTechnologyService, _scheduleConnectorService);
            MapToInstance(source, target);
            return target;
        }

        public override SchedulesRecord ReverseMap(Schedule source)
        {
            var target = new SchedulesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(SchedulesRecord source, Schedule target)
        {
            target.Id = source.ScheduleId;
            target.UserId = source.UserId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.ScheduleConnectorId = source.ScheduleConnectorId;
            target.ScheduleTriggerId = source.ScheduleTriggerId;
            target.DomainId = source.DomainId;
            target.Alias = source.Alias;
            target.Description = source.Description;
            target.ScheduleAgentId = source.ScheduleAgentId;
            target.Priority = source.Priority;
            target.IsPaused = source.IsPaused;
            // DeleteTime and DeleteUserId are copied as they are, so a schedule with these values
            // set keeps them after loading and saving.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(Schedule source, SchedulesRecord target)
        {
            // The key is copied only when present, so a new schedule produces a record whose
            // ScheduleId keeps its default value.
            if (source.Id.HasValue)
            {
                target.ScheduleId = source.Id.Value;
            }

            // None of these fields is forced with .Value, so nullable values such as the trigger
            // or the agent pass through unchanged in either direction.
            target.UserId = source.UserId;
            target.ScheduleTechnologyId = source.ScheduleTechnologyId;
            target.ScheduleConnectorId = source.ScheduleConnectorId;
            target.ScheduleTriggerId = source.ScheduleTriggerId;
            target.DomainId = source.DomainId;
            target.Alias = source.Alias;
            target.Description = source.Description;
            target.ScheduleAgentId = source.ScheduleAgentId;
            target.Priority = source.Priority;
            target.IsPaused = source.IsPaused;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
