/*
 * Converts between ScheduleExecutionResultStatusesRecord and ScheduleExecutionResultStatus, a
 * keyed name, description and display order. Map and ReverseMap build an empty target and delegate
 * to the matching *ToInstance method. The entity is created with its parameterless constructor, so
 * no translation provider is attached here.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleExecutionResultStatusesRecord rows to ScheduleExecutionResultStatus entities and back.
    /// </summary>
    public class ScheduleExecutionResultStatusesRecordDALToBLLMapper : BaseMapper<ScheduleExecutionResultStatusesRecord, ScheduleExecutionResultStatus>
    {

        public override ScheduleExecutionResultStatus Map(ScheduleExecutionResultStatusesRecord source)
        {
            var target = new ScheduleExecutionResultStatus();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionResultStatusesRecord ReverseMap(ScheduleExecutionResultStatus source)
        {
            var target = new ScheduleExecutionResultStatusesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionResultStatusesRecord source, ScheduleExecutionResultStatus target)
        {
            target.Id = source.ScheduleExecutionResultStatusId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            // DisplayOrder is copied unchanged; this mapper does no sorting by it.
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(ScheduleExecutionResultStatus source, ScheduleExecutionResultStatusesRecord target)
        {
            // A status without an Id leaves the record key as it was, the default for a record
            // built by ReverseMap.
            if (source.Id.HasValue)
            {
                target.ScheduleExecutionResultStatusId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
