/*
 * Converts between ScheduleFrequenciesRecord and ScheduleFrequency, a keyed name, description and
 * display order. Map and ReverseMap create an empty target and delegate to the matching
 * *ToInstance method. Each direction's field list is therefore written once, and it also serves
 * callers that map onto an existing instance.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleFrequenciesRecord rows to ScheduleFrequency entities and back.
    /// </summary>
    public class ScheduleFrequenciesRecordDALToBLLMapper : BaseMapper<ScheduleFrequenciesRecord, ScheduleFrequency>
    {

        public override ScheduleFrequency Map(ScheduleFrequenciesRecord source)
        {
            var target = new ScheduleFrequency();
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleFrequenciesRecord ReverseMap(ScheduleFrequency source)
        {
            var target = new ScheduleFrequenciesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleFrequenciesRecord source, ScheduleFrequency target)
        {
            target.Id = source.ScheduleFrequencyId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(ScheduleFrequency source, ScheduleFrequenciesRecord target)
        {
            // The key is copied only when the frequency has an Id, so a new frequency keeps the
            // record's current key, which is the default for a record from ReverseMap.
            if (source.Id.HasValue)
            {
                target.ScheduleFrequencyId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
