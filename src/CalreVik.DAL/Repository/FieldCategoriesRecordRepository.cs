/*
 * Looks up one field category record by FieldCategoryId, or returns the non-deleted list. That
 * list comes entirely from the base generic GetAllNonDeleted, typed to this record.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository
{
    public class FieldCategoriesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, FieldCategoriesRecord>, IFieldCategoriesRecordRepository
    {
        public FieldCategoriesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public FieldCategoriesRecord GetById(long id)
        {
            return GetFirst(e => e.FieldCategoryId == id);
        }

        public IList<FieldCategoriesRecord> GetAllNonDeleted()
        {
            return GetAllNonDeleted<FieldCategoriesRecord>();
        }
    }
}
