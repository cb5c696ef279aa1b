/*
 * Reads role rows through the shared create/update repository base by key, by internal name, or as
 * the full set returned by the base non-deleted query.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class RolesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, RolesRecord>, IRolesRecordRepository
    {
        public RolesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public RolesRecord? GetById(long id)
        {
            return GetFirst(e => e.RoleId == id);
        }

        /// <summary>
        /// Matches roleName against InternalName by plain equality.
        /// </summary>
        public RolesRecord? GetByInternalName(string roleName)
        {
            return GetFirst(r => r.InternalName == roleName);
        }

        /// <summary>
        /// Calls the generic base overload with RolesRecord, so which rows count as deleted is
        /// decided there.
        /// </summary>
        public IList<RolesRecord> GetAllNonDeleted()
        {
            return GetAllNonDeleted<RolesRecord>();
        }
    }
}
