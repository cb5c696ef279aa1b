using System;
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Repository for ValueLists_Record
    /// </summary>
    public class ValueListsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ValueListsRecord>, IValueListsRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public ValueListsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public ValueListsRecord GetById(System.Int64 id)
        {
            // Returns the first list with this id, with no deleted filter applied.
            return this.GetFirst(e => e.ValueListId == id);
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<ValueListsRecord> GetAllNonDeleted()
        {
            // Delegates to the generic base filter, so what counts as deleted is decided there.
            return base.GetAllNonDeleted<ValueListsRecord>();
        }
    }
}
