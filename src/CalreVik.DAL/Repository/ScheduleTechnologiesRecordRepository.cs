/*
 * Retrieves schedule technology records by id or by internal name. Each lookup hands an equality
 * predicate to the inherited GetFirst, and the constructor simply forwards the context provider to
 * the base class.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleTechnologyRepository
    /// </summary>
    public class ScheduleTechnologiesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleTechnologiesRecord>,
        IScheduleTechnologiesRecordRepository
    {
        public ScheduleTechnologiesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleTechnologiesRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleTechnologyId == id);
        }
        /// <summary>
        /// InternalName is compared with plain equality against the given string.
        /// </summary>
        public ScheduleTechnologiesRecord GetByInternalName(string internalName)
        {
            return GetFirst(e => e.InternalName == internalName);
        }
    }
}
