/*
 * Provides field record lookups by FieldId or by exact InternalName, plus the non-deleted list
 * from the base generic helper. Each single-record lookup hands one equality predicate to
 * GetFirst.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository
{
    public class FieldsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, FieldsRecord>, IFieldsRecordRepository
    {
        public FieldsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public FieldsRecord GetById(long id)
        {
            return GetFirst(e => e.FieldId == id);
        }

        public IList<FieldsRecord> GetAllNonDeleted()
        {
            return GetAllNonDeleted<FieldsRecord>();
        }

        /// <summary>
        /// Uses equality on InternalName, the same form as the domain and data type name lookups.
        /// </summary>
        public FieldsRecord GetByInternalName(string internalName)
        {
            return GetFirst(r => r.InternalName == internalName);
        }
    }
}
