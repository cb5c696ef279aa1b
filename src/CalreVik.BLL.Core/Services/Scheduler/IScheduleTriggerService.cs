/*
 * Declares the service contract for ScheduleTrigger records: listing, lookup by id with optional
 * flags, saving one or many, physical deletion and a cache clear.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    public interface IScheduleTriggerService
    {
        IEnumerable<ScheduleTrigger> GetAll();
        /// <summary>
        /// allowNonExisting and forceReload default to false when omitted.
        /// </summary>
        ScheduleTrigger GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();
        void Save(ScheduleTrigger scheduleTrigger);
        void SaveList(IList<ScheduleTrigger> scheduleTriggers);
        void DeletePhysical(ScheduleTrigger scheduleTrigger);
        void DeletePhysical(long scheduleTriggerId);
        void DeleteListPhysical(IList<ScheduleTrigger> scheduleTriggers);
    }
}
