/*
 * Declares a contract over MetadataStatesHistory entities. Alongside the usual all, by-id, save
 * and physical delete members, it queries by state id, by a related id qualified by a
 * TargetWorkflowEnum, and by a list of IWorkflowApplicable items.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.Contracts.Constants.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IMetadataStatesHistoryService
    {
        IEnumerable<MetadataStatesHistory> GetAll();
        MetadataStatesHistory GetById(long id, bool allowNonExisting = true);
        void Save(MetadataStatesHistory metadataStatesHistory);
        void SaveList(IList<MetadataStatesHistory> metadataStatesHistorys);
        void DeletePhysical(MetadataStatesHistory metadataStatesHistory);
        void DeletePhysical(long metadataStatesHistoryId);
        void DeleteListPhysical(IList<MetadataStatesHistory> metadataStatesHistorys);

        IList<MetadataStatesHistory> GetByState(long stateId);
        /// <summary>
        /// The related id is always paired with a TargetWorkflowEnum value.
        /// </summary>
        IList<MetadataStatesHistory> GetByRelatedId(long id, TargetWorkflowEnum targetWorkflowEnum);
        /// <summary>
        /// Takes the workflow-applicable items themselves rather than their ids, and returns a
        /// list.
        /// </summary>
        IList<MetadataStatesHistory> GetLatestByIWorkflowApplicableList(List<IWorkflowApplicable> workflowApplicables);
    }
}
