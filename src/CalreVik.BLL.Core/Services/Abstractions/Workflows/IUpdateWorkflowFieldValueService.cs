/*
 * Declares a contract over UpdateWorkflowFieldValue entities: list all, fetch by id with
 * allowNonExisting defaulting to true, save, and delete physically, plus lookups by workflow and
 * by field value id.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IUpdateWorkflowFieldValueService
    {
        IEnumerable<UpdateWorkflowFieldValue> GetAll();
        UpdateWorkflowFieldValue GetById(long id, bool allowNonExisting = true);
        void Save(UpdateWorkflowFieldValue updateWorkflowFieldValue);
        void SaveList(IList<UpdateWorkflowFieldValue> updateWorkflowFieldValues);
        void DeletePhysical(UpdateWorkflowFieldValue updateWorkflowFieldValue);
        void DeletePhysical(long updateWorkflowFieldValueId);
        void DeleteListPhysical(IList<UpdateWorkflowFieldValue> updateWorkflowFieldValues);

        /// <summary>
        /// A single field value id yields one entity, while a list of ids yields a List.
        /// </summary>
        UpdateWorkflowFieldValue GetByFieldValueId(long fieldValueId);
        List<UpdateWorkflowFieldValue> GetAllByFieldValuesIds(IList<long> fieldValuesIds);
        IEnumerable<UpdateWorkflowFieldValue> GetByWorkflow(long workflowId);
    }
}
