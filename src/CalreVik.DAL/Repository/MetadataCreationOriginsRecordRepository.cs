/*
 * Reads and writes metadata creation origin records through the shared create/update base. Its one
 * addition, GetById, returns the first record whose MetadataCreationOriginId equals the given id.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class MetadataCreationOriginsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataCreationOriginsRecord>, IMetadataCreationOriginsRecordRepository
    {
        public MetadataCreationOriginsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public MetadataCreationOriginsRecord GetById(long id)
        {
            return GetFirst(e => e.MetadataCreationOriginId == id);
        }
    }
}
