/*
 * Read and create/update contract for MetadataTypesWorkflowsRecord, extended with one lookup by a
 * long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataTypesWorkflowsRecordRepository : IReadDataRepository<MetadataTypesWorkflowsRecord>, ICreateUpdateDataRepository<MetadataTypesWorkflowsRecord>
    {
        public MetadataTypesWorkflowsRecord GetById(long id);
    }
}
