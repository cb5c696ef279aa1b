using System;
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository.Tasks
{
    /// <summary>
    /// Repository for Tasks_Record
    /// </summary>
    public class TasksRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TasksRecord>, ITasksRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public TasksRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public TasksRecord GetById(System.Int64 id)
        {
            // Returns the first task with this id, deleted or not. GetAllNonDeleted is the only
            // method here that skips deleted tasks.
            return this.GetFirst(e => e.TaskId == id);
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<TasksRecord> GetAllNonDeleted()
        {
            // Delegates to the generic base filter, so what counts as deleted is decided there.
            return base.GetAllNonDeleted<TasksRecord>();
        }
    }
}
