/*
 * Persists processing followup records keyed by Guid. Inserting returns the new id, and lookups
 * work by id, by predicate or over all records. The predicate is an expression tree, not a
 * compiled delegate.
 */
using CalreVik.Connectivity.Core.Persistence.Models;
using System.Linq.Expressions;

namespace CalreVik.Connectivity.Core.Persistence.Services
{
    public interface IProcessingFollowupService
    {
        Guid InsertProcessingFollowup(ProcessingFollowup processingFollowup);
        void UpdateProcessingFollowup(ProcessingFollowup processingFollowup);
        ProcessingFollowup GetProcessingFollowupById(Guid id);
        IEnumerable<ProcessingFollowup> FindProcessingFollowup(Expression<Func<ProcessingFollowup, bool>> predicate);
        IEnumerable<ProcessingFollowup> GetAllProcessingFollowup();
        void DeleteProcessingFollowupById(Guid id);
    }
}
