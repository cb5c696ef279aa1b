/*
 * Declares create, read, update, delete and predicate search for processing follow-up records
 * keyed by Guid; insertion returns the new record's identifier.
 */
using CalreVik.Connectivity.Core.Persistence.Models;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public interface IProcessingFollowupService
    {
        Guid InsertProcessingFollowup(ProcessingFollowup processingFollowup);
        void UpdateProcessingFollowup(ProcessingFollowup processingFollowup);
        ProcessingFollowup GetProcessingFollowupById(Guid id);
        /// <summary>
        /// Takes an expression tree rather than a delegate, so the predicate is passed as data.
        /// </summary>
        IEnumerable<ProcessingFollowup> FindProcessingFollowup(Expression<Func<ProcessingFollowup, bool>> predicate);
        IEnumerable<ProcessingFollowup> GetAllProcessingFollowup();
        void DeleteProcessingFollowupById(Guid id);
    }
}
