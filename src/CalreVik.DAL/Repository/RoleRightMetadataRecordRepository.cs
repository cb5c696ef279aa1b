/*
 * Reads RoleRightMetadataRecord rows through the shared create/update repository base, either by
 * key or by a role, metadata type and field category triple.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class RoleRightMetadataRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, RoleRightMetadataRecord>, IRoleRightMetadataRecordRepository
    {
        public RoleRightMetadataRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public RoleRightMetadataRecord? GetById(long id)
        {
            return GetFirst(e => e.RoleRightMetadataId == id);
        }

        /// <summary>
        /// Despite its name, the method also requires fieldCategoryId to match, so all three values
        /// must agree on one row. A role with rights for the type under a different field category
        /// returns nothing here.
        /// </summary>
        public RoleRightMetadataRecord? GetByRoleAndMetadataTypeId(long roleId, long metadataTypeId, long fieldCategoryId)
        {
            return GetFirst(r => r.RoleId == roleId && r.MetadataTypeId == metadataTypeId && r.FieldCategoryId == fieldCategoryId);
        }
    }
}
