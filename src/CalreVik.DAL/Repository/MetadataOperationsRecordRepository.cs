/*
 * Reads and writes metadata operation records through the shared create/update base. Its one
 * addition, GetById, returns the first record whose MetadataOperationId equals the given id.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class MetadataOperationsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataOperationsRecord>, IMetadataOperationsRecordRepository
    {
        public MetadataOperationsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public MetadataOperationsRecord GetById(long id)
        {
            return GetFirst(e => e.MetadataOperationId == id);
        }
    }
}
