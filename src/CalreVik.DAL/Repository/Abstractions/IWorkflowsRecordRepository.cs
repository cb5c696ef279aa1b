/*
 * Declares data access for WorkflowsRecord: read, create/update and deletable-entity read
 * operations, plus lookups by id and by trigger and type.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IWorkflowsRecordRepository : IReadDataRepository<WorkflowsRecord>, ICreateUpdateDataRepository<WorkflowsRecord>, IReadDeletableEntityRepository<WorkflowsRecord>
    {
        WorkflowsRecord GetById(long id);

        /// <summary>
        /// Takes one collection of event trigger ids and one of metadata type ids, and may return
        /// several workflows.
        /// </summary>
        IEnumerable<WorkflowsRecord> GetExistingWorkflowByTriggerAndType(IEnumerable<long> eventTriggers, IEnumerable<long> metadataTypes);
    }
}
