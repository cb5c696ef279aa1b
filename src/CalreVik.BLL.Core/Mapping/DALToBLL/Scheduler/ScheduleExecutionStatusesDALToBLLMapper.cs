/*
 * Converts between ScheduleExecutionStatusesRecord and ScheduleExecutionStatus, a keyed name,
 * description and display order. The translation provider given to the constructor goes into every
 * ScheduleExecutionStatus that Map creates, before MapToInstance fills it in. ReverseMap needs no
 * provider because the record is plain. When MapToInstance is called on an existing instance, that
 * instance keeps whatever provider it was built with.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler
{
    /// <summary>
    /// Maps ScheduleExecutionStatusesRecord rows to ScheduleExecutionStatus entities and back.
    /// </summary>
    public class ScheduleExecutionStatusesDALToBLLMapper : BaseMapper<ScheduleExecutionStatusesRecord, ScheduleExecutionStatus>
    {
        /// <summary>
        /// Read only in Map, where it is passed into each new entity.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ScheduleExecutionStatusesDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override ScheduleExecutionStatus Map(ScheduleExecutionStatusesRecord source)
        {
            var target = new ScheduleExecutionStatus(_entityTranslationProvider);
            MapToInstance(source, target);
            return target;
        }

        public override ScheduleExecutionStatusesRecord ReverseMap(ScheduleExecutionStatus source)
        {
            var target = new ScheduleExecutionStatusesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(ScheduleExecutionStatusesRecord source, ScheduleExecutionStatus target)
        {
            target.Id = source.ScheduleExecutionStatusId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(ScheduleExecutionStatus source, ScheduleExecutionStatusesRecord target)
        {
            if (source.Id.HasValue)
            {
                // Set only for an existing status; a new one leaves the record key at its default.
                target.ScheduleExecutionStatusId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
