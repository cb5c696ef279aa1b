/*
 * Declares a contract over MetadataTypesWorkflow entities. Besides load, save, delete and cache
 * clearing, it queries by workflow, by target type qualified by a TargetWorkflowEnum, by metadata
 * type and by operation key. It also offers a merge of a whole list for one workflow.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Contracts.Constants.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IMetadataTypesWorkflowService
    {
        IEnumerable<MetadataTypesWorkflow> GetAll();
        MetadataTypesWorkflow GetById(long id, bool allowNonExisting = true, bool forceReload = false);
        void Save(MetadataTypesWorkflow metadataTypesWorkflow);
        void SaveList(IList<MetadataTypesWorkflow> metadataTypesWorkflows);
        void DeletePhysical(MetadataTypesWorkflow metadataTypesWorkflow);
        void DeletePhysical(long metadataTypesWorkflowId);
        void DeleteListPhysical(IList<MetadataTypesWorkflow> metadataTypesWorkflows);

        IEnumerable<MetadataTypesWorkflow> GetByWorkflowId(long workflowId);
        /// <summary>
        /// Unlike SaveList, the merge takes a workflow id alongside the list, so it is scoped to
        /// one workflow.
        /// </summary>
        void MergeListMetadataTypesWorkflow(long workflowId, IList<MetadataTypesWorkflow> metadataTypesWorkflows);

        /// <summary>
        /// Adding an event trigger id narrows the result to one entity. The overload without it
        /// returns a sequence, and GetByTargetTypes takes several type ids at once.
        /// </summary>
        MetadataTypesWorkflow GetByTargetType(long elementTypeId, long eventTriggerId, TargetWorkflowEnum targetWorkflowEnum);
        IEnumerable<MetadataTypesWorkflow> GetByTargetType(long elementTypeId, TargetWorkflowEnum targetWorkflowEnum);
        IEnumerable<MetadataTypesWorkflow> GetByTargetTypes(List<long> elementTypeIds, TargetWorkflowEnum targetWorkflowEnum);
        List<MetadataTypesWorkflow> GetByMetadataTypeId(long metadataTypeId);
        bool DoesMetadataTypeHaveEnabledWorkflow(long metadataTypeId);
        /// <summary>
        /// The second overload also takes an operation key, so the check can be limited to one
        /// operation.
        /// </summary>
        bool DoesMetadataTypeHaveEnabledWorkflow(long metadataTypeId, string operationKey);
        IEnumerable<MetadataTypesWorkflow> GetByOperation(string operationKey);

        void ClearCache();
    }
}
