/*
 * Converts between ScheduleExecutionResultMessagesRecord and ScheduleExecutionResultMessage, a
 * keyed name and description. Map and ReverseMap create an empty target and hand it to
 * MapToInstance or ReverseMapToInstance, which copy the name and description directly in either
 * direction.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleExecutionResultMessagesRecord rows to ScheduleExecutionResultMessage entities and back.
    /// </summary>
    public class ScheduleExecutionResultMessagesRecordDALToBLLMapper : BaseMapper<ScheduleExecutionResultMessagesRecord, ScheduleExecutionResultMessage>
    {

        public override ScheduleExecutionResultMessage Map(ScheduleExecutionResultMessagesRecord source)
        {
            var target = new ScheduleExecutionResultMessage();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionResultMessagesRecord ReverseMap(ScheduleExecutionResultMessage source)
        {
            var target = new ScheduleExecutionResultMessagesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionResultMessagesRecord source, ScheduleExecutionResultMessage target)
        {
            target.Id = source.ScheduleExecutionResultMessageId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
        }

        public override void ReverseMapToInstance(ScheduleExecutionResultMessage source, ScheduleExecutionResultMessagesRecord target)
        {
            // The key is set only when the entity has one. ReverseMap of a new message therefore
            // yields a record with the default key, and ReverseMapToInstance on an existing record
            // keeps that record's key.
            if (source.Id.HasValue)
            {
                target.ScheduleExecutionResultMessageId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
        }
    }
}
