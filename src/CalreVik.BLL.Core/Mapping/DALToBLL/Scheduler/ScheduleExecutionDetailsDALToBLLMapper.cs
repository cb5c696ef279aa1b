/*
 * Converts between ScheduleExecutionDetailHistoriesRecord and ScheduleExecutionDetailHistory, an
 * entry with a message, an exception and an event time that belongs to a schedule execution
 * history. Map and ReverseMap create an empty target and delegate to the *ToInstance method for
 * their direction, so each field list is written once.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleExecutionDetailHistoriesRecord rows to ScheduleExecutionDetailHistory entities and back.
    /// </summary>
    public class ScheduleExecutionDetailsDALToBLLMapper : BaseMapper<ScheduleExecutionDetailHistoriesRecord, ScheduleExecutionDetailHistory>
    {

        public override ScheduleExecutionDetailHistory Map(ScheduleExecutionDetailHistoriesRecord source)
        {
            var target = new ScheduleExecutionDetailHistory();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionDetailHistoriesRecord ReverseMap(ScheduleExecutionDetailHistory source)
        {
            var target = new ScheduleExecutionDetailHistoriesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionDetailHistoriesRecord source, ScheduleExecutionDetailHistory target)
        {
            target.Id = source.ScheduleExecutionDetailHistoryId;
            // ScheduleExecutionHistoryId ties the detail to its parent execution history; that
            // parent's key is mapped by ScheduleExecutionsDALToBLLMapper.
            target.ScheduleExecutionHistoryId = source.ScheduleExecutionHistoryId;
            target.Message = source.Message;
            target.Exception = source.Exception;
            target.EventTime = source.EventTime;
        }

        public override void ReverseMapToInstance(ScheduleExecutionDetailHistory source, ScheduleExecutionDetailHistoriesRecord target)
        {
            // Only a detail that already has an Id sets the record key; a new detail keeps the
            // record's default key.
            if (source.Id.HasValue)
            {
                target.ScheduleExecutionDetailHistoryId = source.Id.Value;
            }

            target.ScheduleExecutionHistoryId = source.ScheduleExecutionHistoryId;
            target.Message = source.Message;
            target.Exception = source.Exception;
            target.EventTime = source.EventTime;
        }
    }
}
