/*
 * Fetches schedule trigger records by their ScheduleTriggerId. The lookup sends an equality
 * predicate to the base class's GetFirst, and the class adds no state of its own on top of
 * CreateUpdateRepositoryBase.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleTriggerRepository
    /// </summary>
    public class ScheduleTriggersRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleTriggersRecord>,
        IScheduleTriggersRecordRepository
    {
        public ScheduleTriggersRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleTriggersRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleTriggerId == id);
        }
    }
}
