/*
 * Adds a lookup by RoleRightWorkflowTransitionsId to the shared create/update repository base for
 * RoleRightWorkflowTransitionsRecord rows.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class RoleRightWorkflowTransitionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, RoleRightWorkflowTransitionsRecord>, IRoleRightWorkflowTransitionsRecordRepository
    {
        public RoleRightWorkflowTransitionsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Hands the key comparison to the base GetFirst. The nullable return type allows for an id
        /// with no row.
        /// </summary>
        public RoleRightWorkflowTransitionsRecord? GetById(long id)
        {
            return GetFirst(e => e.RoleRightWorkflowTransitionsId == id);
        }
    }
}
