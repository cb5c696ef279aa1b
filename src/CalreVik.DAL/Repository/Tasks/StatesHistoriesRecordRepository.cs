/*
 * Provides create and update data access to StatesHistoriesRecord entities through the shared
 * generic repository base, adding only a lookup by the record's key. Saving and general querying
 * come from the base class.
 */
using System;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository.Tasks
{
    /// <summary>
    /// Repository for StatesHistories_Record
    /// </summary>
    public class StatesHistoriesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, StatesHistoriesRecord>, IStatesHistoriesRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public StatesHistoriesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public StatesHistoriesRecord GetById(System.Int64 id)
        {
            // The match is on StateHistoryId alone; the outcome when no row matches is left to the
            // base GetFirst.
            return this.GetFirst(e => e.StateHistoryId == id);
        }
    }
}
