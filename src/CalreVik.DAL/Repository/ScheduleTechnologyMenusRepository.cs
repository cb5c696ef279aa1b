/*
 * Finds schedule technology menu records by ScheduleTechnologyMenuId. The lookup passes an
 * equality predicate to GetFirst, and all other data work is inherited from
 * CreateUpdateRepositoryBase, which receives the context provider.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in ScheduleTechnologyMenuRepository
    /// </summary>
    public class ScheduleTechnologyMenusRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ScheduleTechnologyMenusRecord>,
        IScheduleTechnologyMenusRepository
    {
        public ScheduleTechnologyMenusRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public ScheduleTechnologyMenusRecord GetById(long id)
        {
            return GetFirst(e => e.ScheduleTechnologyMenuId == id);
        }
    }
}
