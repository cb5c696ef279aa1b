/*
 * Reads and writes metadata family records through the shared create/update base. Its one
 * addition, GetById, returns the first record whose MetadataFamilyId equals the given id.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class MetadataFamiliesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataFamiliesRecord>, IMetadataFamiliesRecordRepository
    {
        public MetadataFamiliesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public MetadataFamiliesRecord GetById(long id)
        {
            return GetFirst(e => e.MetadataFamilyId == id);
        }
    }
}
