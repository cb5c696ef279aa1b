/*
 * Read and create/update contract for TranslationGroupsRecord, with single-record lookups by long
 * id and by a string group key.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITranslationGroupsRecordRepository : IReadDataRepository<TranslationGroupsRecord>, ICreateUpdateDataRepository<TranslationGroupsRecord>
    {
        public TranslationGroupsRecord GetById(long id);
        public TranslationGroupsRecord GetByKey(string groupKey);
    }
}
