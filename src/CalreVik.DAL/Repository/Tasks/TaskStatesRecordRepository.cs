/*
 * Provides create and update data access to TaskStatesRecord entities through the shared generic
 * repository base, adding only a lookup by the record's key. All other behaviour comes from the
 * base class.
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
    /// Repository for TaskStates_Record
    /// </summary>
    public class TaskStatesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TaskStatesRecord>, ITaskStatesRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public TaskStatesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public TaskStatesRecord GetById(System.Int64 id)
        {
            // The match is on TaskStateId alone; the outcome when no row matches is left to the
            // base GetFirst.
            return this.GetFirst(e => e.TaskStateId == id);
        }
    }
}
