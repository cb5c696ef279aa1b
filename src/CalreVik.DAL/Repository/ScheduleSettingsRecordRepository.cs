/*
 * Looks up schedule setting records by their ScheduleSettingId. The lookup passes one equality
 * predicate to the base class's GetFirst, and every other operation is inherited from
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
    /// Class providing all the methods for dealing with database in ScheduleSettingRepository
    /// </summary>
    public class ScheduleSettingsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleSettingsRecord>,
        IScheduleSettingsRecordRepository
    {
        public ScheduleSettingsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleSettingsRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleSettingId == id);
        }
    }
}
