/*
 * Read, create/update and deletable-entity read contract for SynonymsRecord, extended with a
 * lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ISynonymsRecordRepository : IReadDataRepository<SynonymsRecord>, ICreateUpdateDataRepository<SynonymsRecord>, IReadDeletableEntityRepository<SynonymsRecord>
    {
        public SynonymsRecord GetById(long id);

    }
}
