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
    /// Repository for ValueListChoices_Record
    /// </summary>
    public class ValueListChoicesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, ValueListChoicesRecord>, IValueListChoicesRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public ValueListChoicesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public ValueListChoicesRecord GetById(System.Int64 id)
        {
            // Returns the first choice with this id, deleted or not. GetAllNonDeleted is the only
            // method here that skips deleted rows.
            return this.GetFirst(e => e.ValueListChoiceId == id);
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<ValueListChoicesRecord> GetAllNonDeleted()
        {
            // Delegates to the generic base filter, so what counts as deleted is decided there.
            return base.GetAllNonDeleted<ValueListChoicesRecord>();
        }
    }
}
