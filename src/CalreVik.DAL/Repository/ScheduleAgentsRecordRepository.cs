/*
 * Reads ScheduleAgentsRecord rows through the shared create/update repository base, either by key
 * or by internal name.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class ScheduleAgentsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleAgentsRecord>, IScheduleAgentsRecordRepository
    {
        public ScheduleAgentsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public ScheduleAgentsRecord? GetById(long id)
        {
            return GetFirst(e => e.ScheduleAgentId == id);
        }

        /// <summary>
        /// Despite the parameter being called name, it is compared with InternalName by plain
        /// equality. If several agents share a name, the base GetFirst picks which one comes back.
        /// </summary>
        public ScheduleAgentsRecord? GetByName(string name)
        {
            return GetFirst(e => e.InternalName == name);
        }
    }
}
