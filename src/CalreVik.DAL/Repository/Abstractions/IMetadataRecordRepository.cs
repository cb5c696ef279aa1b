/*
 * Combines the framework's read, create/update and deletable-entity read contracts for
 * MetadataRecord with extra queries: an id lookup, several list reads, two that take criteria
 * objects, one that yields MetadataReport rows, and a count.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Types.SpecializedTypes;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataRecordRepository : IReadDataRepository<MetadataRecord>, ICreateUpdateDataRepository<MetadataRecord>, IReadDeletableEntityRepository<MetadataRecord>
    {
        public MetadataRecord GetById(long id);
        public IList<MetadataRecord> GetAllNonDeletedOptimized();
        public IList<MetadataRecord> GetAllNonDeletedWithoutLinkedEntities();
        /// <summary>
        /// The one Task-returning read here, so callers await it instead of reading a list
        /// directly.
        /// </summary>
        public Task<IList<MetadataRecord>> GetAllNonDeletedOptimizedAsync();
        public IList<MetadataRecord> GetNonDeletedByCriteria(MetadataCriteria metadataCriteria);
        public IList<MetadataRecord> GetNonDeletedByWorkflowCriteria(MetadataWorkflowCriteria metadataWorkflowCriteria);
        public IList<MetadataRecord> GetAllBySqlQuery();
        public IList<MetadataReport> GetAllMetadataReportRecordsForBuisnessReport();
        /// <summary>
        /// Returns a nullable long, so callers must handle null as well as zero.
        /// </summary>
        public long? GetNumberOfMetadata();
        
    }
}
