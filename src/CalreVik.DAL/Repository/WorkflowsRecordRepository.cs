/*
 * Reads workflows from the shared context by id, lists those not deleted, and finds enabled
 * workflows linked to given metadata types and event triggers. That last lookup goes through the
 * MetadataTypesWorkflows link rows. It opens its own context, which is disposed when the method
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using LinqKit;

namespace CalreVik.DAL.Repository
{
    public class WorkflowsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, WorkflowsRecord>, IWorkflowsRecordRepository
    {
        public WorkflowsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public WorkflowsRecord GetById(Int64 id)
        {
            // The match is on WorkflowId alone; the outcome when no row matches is left to the
            // base GetFirst.
            return this.GetFirst(e => e.WorkflowId == id);
        }

        /// <summary>
        ///     Retrieve a list of existing workflows given trigger and type.
        /// </summary>
        public IEnumerable<WorkflowsRecord> GetExistingWorkflowByTriggerAndType(
            IEnumerable<long> eventTriggers,
            IEnumerable<long> metadataTypes
            )
        {
            // The context is disposed at the end of the method, so the query must be run before it
            // returns.
            using var context = GetPreparedContext();
            // A link row qualifies only if its type id is in metadataTypes, its trigger id is in
            // eventTriggers and its workflow is enabled. If either list is empty, Any is false for
            // every row and nothing is returned.
            var workflows =
                from metadataTypeWorkflow in context.MetadataTypesWorkflows
                where 
                    metadataTypes.Any(type => metadataTypeWorkflow.MetadataTypeId == type)
                    && eventTriggers.Any(trigger => metadataTypeWorkflow.EventTriggerId == trigger)
                    && metadataTypeWorkflow.Workflows.Enabled == true
                select metadataTypeWorkflow.Workflows;

            // One workflow can be linked to several matching type and trigger pairs. For example,
            // linked to types 1 and 2 with both asked for, it is still returned once. ToList runs
            // the query while the context is open.
            return workflows.Distinct().ToList();
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<WorkflowsRecord> GetAllNonDeleted()
        {
            return base.GetAllNonDeleted<WorkflowsRecord>();
        }
    }
}
