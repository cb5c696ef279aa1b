/*
 * Read and create/update contract for MetadataStatesHistoriesRecord, with an id lookup and a batch
 * query over many ids.
 */
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataStatesHistoriesRecordRepository : IReadDataRepository<MetadataStatesHistoriesRecord>, ICreateUpdateDataRepository<MetadataStatesHistoriesRecord>
    {
        public MetadataStatesHistoriesRecord GetById(long id);

        /// <summary>
        /// Takes a whole id list plus a TargetWorkflowEnum value in one call and returns a concrete
        /// List.
        /// </summary>
        public List<MetadataStatesHistoriesRecord> GetLastForEntityIds(List<long> workflowApplicableIds, TargetWorkflowEnum targetWorkflowEnum);

    }
}
