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
    /// Repository for Assignment_Record
    /// </summary>
    public class AssignmentRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, AssignmentRecord>, IAssignmentRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public AssignmentRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public AssignmentRecord GetById(System.Int64 id)
        {
            // Returns the first assignment with this id, with no deleted filter applied.
            return this.GetFirst(e => e.AssignmentId == id);
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<AssignmentRecord> GetAllNonDeleted()
        {
            // Delegates to the generic base filter, so what counts as deleted is decided there.
            return base.GetAllNonDeleted<AssignmentRecord>();
        }
    }
}
